using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The in-game interface: which windows are open, the popup cameras per WindowType, the background
/// elements that hide behind windows and the pause, and the shared award screen and screen arrow.
/// </summary>
public class InterfaceController : MonoBehaviour
{
    public static InterfaceController instance;

    public Camera mainCamera;
    public GameObject popupCamera;
    public GameObject alertPopupCamera;
    public GameObject downPanel;
    public GameObject[] backGroundElements;
    public Transform trashUITransform;
    public RollAwardScreen awardScreen;
    public ScreenArrow screenArrow;

    private readonly List<GameObject> openedWindows = new List<GameObject>();
    private readonly Dictionary<WindowType, List<GameObject>> shown = new Dictionary<WindowType, List<GameObject>>();
    private bool forceAlertCamera;

    public InterfaceController()
    {
        instance = this;
    }

    public static Camera MainCamera
    {
        get { return instance != null && instance.mainCamera != null ? instance.mainCamera : Camera.main; }
    }

    /// <summary>
    /// Keeps a window in (or out of) the open list; a window is listed once.
    /// </summary>
    public void RegisterOpenedValue(GameObject window, bool opened)
    {
        openedWindows.Remove(window);
        if (opened)
        {
            openedWindows.Add(window);
        }
    }

    public bool IsAnyWindowsOpened()
    {
        openedWindows.RemoveAll(window => window == null);
        return openedWindows.Any();
    }

    /// <summary>
    /// The window opened last, or null.
    /// </summary>
    public GameObject GetAnyWindowOpen()
    {
        openedWindows.RemoveAll(window => window == null);
        return openedWindows.LastOrDefault();
    }

    public void OnShow(WindowType type, GameObject window)
    {
        if (!shown.ContainsKey(type))
        {
            shown.Add(type, new List<GameObject>());
        }
        shown[type].Remove(window);
        shown[type].Add(window);
        UpdateCameras();
    }

    public void OnHide(WindowType type, GameObject window)
    {
        if (shown.ContainsKey(type))
        {
            shown[type].Remove(window);
        }
        UpdateCameras();
    }

    public void ForceSetActiveAlertPopupCamera(bool value)
    {
        forceAlertCamera = value;
        UpdateCameras();
    }

    private bool IsShown(WindowType type)
    {
        return shown.ContainsKey(type) && shown[type].Any(window => window != null);
    }

    private void UpdateCameras()
    {
        popupCamera.SetActive(IsShown(WindowType.Popup));
        alertPopupCamera.SetActive(forceAlertCamera || IsShown(WindowType.PopupAlert));
    }

    /// <summary>
    /// The pause hides the down panel and the background elements while it is open.
    /// </summary>
    public void OnPause(bool paused)
    {
        DownPanelShow(!paused);
        SetActiveBackGroundElements(!paused);
    }

    public void DownPanelShow(bool show)
    {
        downPanel.SetActive(show);
    }

    public void SetActiveBackGroundElements(bool value)
    {
        SetActiveBackGroundElements(value, null);
    }

    /// <summary>
    /// Turns the background elements on or off, then calls callback (a window's ContinueShow).
    /// </summary>
    public void SetActiveBackGroundElements(bool value, Action callback)
    {
        foreach (GameObject element in backGroundElements)
        {
            element.SetActive(value);
        }
        if (callback != null)
        {
            callback();
        }
    }
}
