// Stand-in for UnityEngine.UI.Graphic: a drawn UI element's color, raycast flag and mesh hook; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>Fills the element's mesh: by default one quad over its rect in its color.</summary>
        protected virtual void OnFillVBO(List<UIVertex> vbo)
        {
            Rect r = rectTransform.rect;
            UIVertex v = new UIVertex();
            v.color = color;
            foreach (Vector2 corner in new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax), new Vector2(r.xMax, r.yMin) })
            {
                v.position = corner;
                vbo.Add(v);
            }
        }
    }
}
