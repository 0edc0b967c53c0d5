// Stand-in for UnityEngine.UI.Button: a click on an active button calls onClick.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : UIBehaviour, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // No interactable or left-button check here, unlike Unity's Button.
            if (!isActiveAndEnabled)
            {
                return;
            }
            m_OnClick.Invoke();
        }
    }
}
