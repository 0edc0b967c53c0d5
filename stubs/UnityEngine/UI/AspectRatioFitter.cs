// Stand-in for UnityEngine.UI.AspectRatioFitter: the aspect ratio a rect is fitted to.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class AspectRatioFitter : UIBehaviour
    {
        [SerializeField] private float m_AspectRatio = 1f;

        public float aspectRatio
        {
            get { return m_AspectRatio; }
            set { m_AspectRatio = value; }
        }
    }
}
