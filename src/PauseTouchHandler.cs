/*
 * Only logs pointer presses. A drag is forwarded to the shared TouchBehaviour and then closes the
 * pause panel with a forced close.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PauseTouchHandler : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.LogWarning("ON pinter clik");
    }

    public void OnDrag(PointerEventData eventData)
    {
        Debug.LogWarning("Drag");
        TouchBehaviour.Instance.OnDrag(eventData);

        PausePanel.Instance.Close();
    }
}
