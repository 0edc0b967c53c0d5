/*
 * Sets app-wide options at startup: single touch, no running in the background, 45 frames per
 * second and full screen, with any exception from the full-screen request swallowed. On resuming,
 * it opens the pause panel if the dog is airborne and alive, unless a load is in progress. Static
 * helpers wrap the platform activity indicator, the bundle identifier and the SDK quit.
 */
using UnityEngine;
using DigitalOpus.MB.Core;

public class ApplicationController : MonoBehaviour
{
    public bool LockFramerate = true;

    void Awake()
    {
        Input.multiTouchEnabled = false;
        Application.runInBackground = false;
        useGUILayout = false;
        Application.targetFrameRate = 45;
        try
        {
            Screen.fullScreen = true;
        }
        catch
        {
        }
    }

    public void OnApplicationPause(bool pause)
    {
        if (LoadingScreen.IS_LOADING_NOW)
            return;
        if (!pause && DogBehaviour.instance.InAir() && Singleton<DeathContoller>.Instance.IsAlive)
        {
            PausePanel.Instance.ShowPause(true);
        }
    }

    public void OnApplicationQuit()
    {
    }

    public static void SetActiveLoadingIndicator(bool value)
    {
       
        if (value)
        {
            Handheld.StartActivityIndicator();
        }
        else
        {
            Handheld.StopActivityIndicator();
        }
    }

    public static string GetBundleIdentifier()
    {
       
        return Application.identifier;
    }

    public static void Quit()
    {
        ASCSDKManager.Instance.Quit();
    }
}
