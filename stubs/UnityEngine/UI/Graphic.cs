// Stand-in for UnityEngine.UI.Graphic: a drawn UI element's color, raycast flag and the mesh hook the game overrides; nothing is drawn.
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

        /// <summary>Nothing draws here, so nothing calls it.</summary>
        protected virtual void OnFillVBO(List<UIVertex> vbo)
        {
        }
    }
}
