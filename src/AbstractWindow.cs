/*
 * Base for singleton UI windows. Show checks that nothing blocks opening, hides the background and
 * hands over to the subclass's ContinueShow. Hide only plays sounds and leaves closing to the
 * subclass, which finishes by calling OnHide to show the background again and unregister the
 * window. Whether a window is open is tracked through InterfaceController, which holds the game
 * object as opened or not. When noTrashParent is set, enabling moves the window under it and
 * stretches it over that parent, and disabling moves it back to the interface trash transform
 * after a short delay.
 */
using UnityEngine;
using Debug = System.Diagnostics.Debug;

public abstract class AbstractWindow<T> : Singleton<T>, IWindow
{
    public AudioTypes openSound = AudioTypes.NONE;
    public AudioTypes closeSound = AudioTypes.NONE;
    /// <summary>
    /// When set, the window is reparented here on enable and to the trash transform on disable;
    /// when null, both moves are skipped.
    /// </summary>
    public Transform noTrashParent;
    public WindowType type;
    public bool IsJustPopup = false;
    /// <summary>
    /// Applied as localScale on every move under noTrashParent, so with the default zero vector the
    /// window would be scaled to nothing.
    /// </summary>
    public Vector3 scale = new Vector3();

    protected AbstractWindow()
    {
    }

    public virtual bool IsPopupCanvasPopup()
    {
        return true;
    }

    /// <summary>
    /// Unity pause message: on pausing (val true) the window is closed at once, without its close
    /// animation or close sound. It returns early while a Facebook window, an ad or a purchase is
    /// in progress, so those do not close it.
    /// </summary>
    public virtual void OnApplicationPause(bool val)
    {
        if (SocialWindowsController.IS_FB_OPENED)
        {
            return;
        }
        if (InGameAdController.IsADShowing() || BillingController.PurchaseNow)
        {
            return;
        }
        if (val)
        {
            InterfaceController ic = InterfaceController.instance;
            ic.RegisterOpenedValue(gameObject, false);
            VegetableAutoSleepController.instance.RegisterAction(false);
            ic.DownPanelShow(true);
            ic.RegisterOpenedValue(gameObject, false);
            SoundsController.instance.OnWindoworPauseClose(false);
            // Subclasses can add to OnForceClose; the base version raises OnWindowHide.
            OnForceClose();
            gameObject.SetActive(false);
        }
    }
    
    protected virtual void OnForceClose()
    {
        SoundsController.instance.OnWindoworPauseClose(false);
        UIEvents.OnWindowHide.Call(this);
    }

    /// <summary>
    /// Refuses to open while ItemPanelController.blockAnything is set or InterfaceController
    /// already reports an open window, so a second window does not open over the first.
    /// </summary>
    public virtual void Show()
    {
        if(ItemPanelController.blockAnything)
        {
            return;
        }
        if (InterfaceController.instance.IsAnyWindowsOpened())
        {
            return;
        }
        Singleton<AutoEatController>.Instance.StopEat();
        SoundsController.instance.OnWindowOrPauseOpen(false);
        var ic = InterfaceController.instance;
        // Awake: the background elements are hidden first and ContinueShow is passed as their
        // completion callback. While sleeping, the background is left as it is and ContinueShow
        // runs directly.
        if (!Singleton<SleepController>.Instance.IsSleeping)
        {
            ic.SetActiveBackGroundElements(false, ContinueShow);
            ic.RegisterOpenedValue(gameObject, true);
        }
        else
        {
            ic.RegisterOpenedValue(gameObject, true);
            ContinueShow();
        }
        VegetableAutoSleepController.instance.RegisterAction(false);
        if (openSound != AudioTypes.NONE)
        {
            SoundsController.instance.PlaySoundUI(openSound);
        }
 
    }

    protected abstract void ContinueShow();

    /// <summary>
    /// Base Hide neither deactivates the window nor calls OnHide; the subclass must do both once
    /// its close finishes. It does nothing during a loading screen.
    /// </summary>
    public virtual void Hide()
    {
        if (LoadingScreen.IS_LOADING_NOW)
        {
            return;
        }
        SoundsController.instance.OnWindoworPauseClose(false);
        if (closeSound != AudioTypes.NONE)
        {
            SoundsController.instance.PlaySoundUI(closeSound);
        }
    }

    /// <summary>
    /// Counterpart of Show: shows the background again, unregisters the window, calls
    /// MultipleTrigger.TryOpenAfterWindow and raises OnWindowHide.
    /// </summary>
    public virtual void OnHide()
    {
        
        InterfaceController ic = InterfaceController.instance;
        ic.SetActiveBackGroundElements(true);
        ic.RegisterOpenedValue(gameObject, false);
        VegetableAutoSleepController.instance.RegisterAction(false);
        Singleton<MultipleTrigger>.Instance.TryOpenAfterWindow();
        UIEvents.OnWindowHide.Call(this);
    }

    public virtual void OnEnable()
    {
        UIEvents.OnWindowShow.Call(this);
        MoveFromTrash();
    }

    public virtual void OnDisable()
    {
        MoveTrash();
    }

    public void MoveTrash()
    {
        if (noTrashParent == null)
        {
            return;
        }
        // DisableThis is invoked by name after 0.1 seconds, so renaming that method breaks the
        // call without a compile error.
        Invoke("DisableThis", 0.1f);
    }

    public void MoveFromTrash()
    {
        if (noTrashParent == null)
        {
            return;
        }
        transform.SetParent(noTrashParent);
        transform.localScale = scale;
        // Anchors from 0 to 1 with zero sizeDelta and zero position stretch the window over its
        // new parent.
        RectTransform rt = GetComponent<RectTransform>();
        rt.localPosition = Vector3.zero;
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.sizeDelta = Vector2.zero;
        InterfaceController.instance.OnShow(type, gameObject);
    }

    /// <summary>
    /// Moves the window under the interface trash transform and tells InterfaceController it was
    /// hidden.
    /// </summary>
    void DisableThis()
    {
        transform.SetParent(InterfaceController.instance.trashUITransform);
        InterfaceController.instance.OnHide(type, gameObject);
    }
}
