// Stand-in for UnityEngine.UI.ScrollRect: the scrolled content, its normalized position and velocity, moved by a drag; no layout or inertia.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
    {
        [SerializeField] private RectTransform m_Content;

        private Vector2 dragStart, normalizedStart;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public float horizontalNormalizedPosition { get; set; }

        public float verticalNormalizedPosition { get; set; }

        public Vector2 velocity { get; set; }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragStart = eventData.position;
            normalizedStart = new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
        }

        /// <summary>
        /// The content follows the pointer: the normalized position moves by the pointer's travel
        /// over the part of the content the view hides, within 0..1.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            Vector2 hidden = content.rect.size - ((RectTransform)transform).rect.size;
            Vector2 moved = eventData.position - dragStart;
            if (hidden.x > 0f) horizontalNormalizedPosition = Mathf.Clamp01(normalizedStart.x - moved.x / hidden.x);
            if (hidden.y > 0f) verticalNormalizedPosition = Mathf.Clamp01(normalizedStart.y - moved.y / hidden.y);
        }
    }
}
