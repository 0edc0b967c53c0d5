using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A world button that opens something (Open: a subclass's own target) when the dog enters its
/// trigger and CanOpen allows; the button shows at buttonPosition while the dog stays and opens it
/// again on a tap. Reached while a window is open, it waits in MultipleTrigger.
/// </summary>
public class WorldButtonTrigger : MonoBehaviour
{
    public Button button;
    public Vector2 buttonPosition;

    public bool wasTriggered;

    public bool IsDogInside { get; private set; }

    protected virtual void Awake()
    {
        button.onClick.AddListener(TryOpen);
        button.gameObject.SetActive(false);
    }

    protected virtual bool CanOpen()
    {
        return !LoadingScreen.IS_LOADING_NOW && !InterfaceController.instance.IsAnyWindowsOpened();
    }

    public void TryOpen()
    {
        if (!CanOpen())
        {
            return;
        }
        button.transform.localPosition = buttonPosition;
        button.gameObject.SetActive(true);
        Open();
    }

    protected virtual void Open()
    {
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject != Singleton<PlayerController>.Instance.gameObject)
        {
            return;
        }
        IsDogInside = true;
        wasTriggered = true;
        if (InterfaceController.instance.IsAnyWindowsOpened())
        {
            Singleton<MultipleTrigger>.Instance.AddWaiting(this);
            return;
        }
        TryOpen();
    }

    protected virtual void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject != Singleton<PlayerController>.Instance.gameObject)
        {
            return;
        }
        IsDogInside = false;
        button.gameObject.SetActive(false);
        Singleton<MultipleTrigger>.Instance.RemoveWaiting(this);
    }
}
