// Stand-in for UnityEngine.UI.ScrollRect: the scrolled content, its normalized position and velocity; no layout or inertia.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public float horizontalNormalizedPosition { get; set; }

        public float verticalNormalizedPosition { get; set; }

        public Vector2 velocity { get; set; }
    }
}
