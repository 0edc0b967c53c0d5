// Stand-in for UnityEngine.UI.CanvasScaler: how a canvas scales with the screen.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] private float m_MatchWidthOrHeight;

        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }
    }
}
