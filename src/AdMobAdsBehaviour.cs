/*
 * Adapts the AdMob reward-video manager to the game's IADSBehaviour. Init registers the app and
 * unit IDs, and ShowAD plays a video when one is loaded, then reports success or failure to
 * InGameAdController.OnFinish.
 */
using KingBird.AdMob;

public class AdMobAdsBehaviour : IADSBehaviour
{

    string AppId
    {
        get
        {
            return "ADMOB_APP_ID_PLACEHOLDER";
        }
    }

    string UnitId
    {
        get
        {
            return "ADMOB_UNIT_ID_PLACEHOLDER";
        }
    }
    
    public void PreInit()
    {

    }

    public void Init()
    {
        AdMobManager.Instance.Init(AppId, UnitId);
    }

    public bool ShowAD()
    {
        if (AdMobManager.Instance.IsReady())
        {
            // The reward callback and the error callback both end in ResultCallback, passing true
            // and false respectively; when no video is ready, nothing is shown and no result is
            // reported.
            AdMobManager.Instance.ShowRewardVideo((string type, double amount) =>
            {
                    UnityEngine.Debug.Log("Rewarded Video success, got: " + type + " amount: " + amount);
                    ResultCallback(true);
                },
                (string message) =>
                {
                    UnityEngine.Debug.Log("Error showing video: " + message);
                    ResultCallback(false);
                }
            );
        }
        return true;
    }

    void ResultCallback(bool status)
    {
       InGameAdController.OnFinish(status);
    }


    public bool isReady()
    {
        return AdMobManager.Instance.IsReady();
    }

    public bool IsShowing()
    {
        return false;
    }
}
