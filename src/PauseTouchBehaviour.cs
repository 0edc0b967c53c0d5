/*
 * Forwards pointer and drag events from a pause-screen surface to the shared TouchBehaviour, so
 * touch input keeps working while the game is paused. Starting a drag forces the pause button to
 * change its icon. Ending a drag hides either this object, when fromscreen is set, or the pause
 * panel's touch layer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PauseTouchBehaviour : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler, IEndDragHandler, IBeginDragHandler
{
    public TouchBehaviour TouchBehaviour;

    public PauseButtonController button;

    public bool fromscreen;

    PointerEventData eventData;

    void Awake()
    {
        // Any inspector value is replaced here, so TouchBehaviour.Instance must already be set
        // when this object awakes.
        TouchBehaviour = global::TouchBehaviour.Instance;
    }

    public void OnDrag(PointerEventData eventData)
    {
        TouchBehaviour.OnDrag(eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The fromscreen flag is passed along so TouchBehaviour can tell which surface the press
        // came from.
        TouchBehaviour.OnPointerDown(eventData, fromscreen);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        TouchBehaviour.OnPointerUp(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        TouchBehaviour.OnEndDrag(eventData);
        if (fromscreen)
        {
            gameObject.SetActive(false);
        }
        else
        {
            PausePanel.Instance.touch.SetActive(false);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        TouchBehaviour.OnBeginDrag(eventData);
        PauseButtonController.change = true;

        button.OnIconChangeForce();
    }
}
