using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The game's screen touch (its own touch area, or forwarded by the pause's touch handlers): where
/// the finger went down and where it is now (Direction, for the dog's control), the touch circle
/// under the finger (off while HideCircle holds), and PRESSURE_TOUCH while a drag runs, so a drop
/// on a bag slot picks its item.
/// </summary>
public class TouchBehaviour : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static TouchBehaviour Instance;

    public static bool INPUT_LOG_ENABLE;

    public static bool PRESSURE_TOUCH;

    public RectTransform circle;

    private bool circleAllowed = true;

    public bool IsPressed { get; private set; }

    public Vector2 StartPosition { get; private set; }

    public Vector2 CurrentPosition { get; private set; }

    public Vector2 Direction
    {
        get { return IsPressed ? (CurrentPosition - StartPosition).normalized : Vector2.zero; }
    }

    public TouchBehaviour()
    {
        Instance = this;
    }

    public void ShowCircle()
    {
        circleAllowed = true;
        circle.gameObject.SetActive(IsPressed);
    }

    public void HideCircle()
    {
        circleAllowed = false;
        circle.gameObject.SetActive(false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnPointerDown(eventData, true);
    }

    public void OnPointerDown(PointerEventData eventData, bool fromScreen)
    {
        IsPressed = true;
        StartPosition = eventData.position;
        CurrentPosition = eventData.position;
        circle.position = eventData.position;
        circle.gameObject.SetActive(circleAllowed);
        Log("down", eventData);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        PRESSURE_TOUCH = true;
        CurrentPosition = eventData.position;
        Log("begin drag", eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        CurrentPosition = eventData.position;
        Log("drag", eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        PRESSURE_TOUCH = false;
        Log("end drag", eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsPressed = false;
        circle.gameObject.SetActive(false);
        Log("up", eventData);
    }

    private void Log(string what, PointerEventData eventData)
    {
        if (INPUT_LOG_ENABLE)
        {
            Debug.Log("Touch " + what + " " + eventData.position);
        }
    }
}
