// Stand-in for UnityEngine.UI.Selectable: a control that takes input while interactable (and its CanvasGroups allow it).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            foreach (CanvasGroup group in GetComponentsInParent<CanvasGroup>())
            {
                if (group.enabled && !group.interactable)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
