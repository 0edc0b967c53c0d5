/*
 * Signs in to Google Play Games and reports achievements and analytics events. Awake hides the
 * social button. Start activates the Play Games platform and starts LoginCoroutine, which waits a
 * second and then authenticates unless an earlier failure stored the NO_GPG_ACC flag. The result
 * lands in socialInited, which decides whether the social button is shown and whether stage-based
 * achievements are reported.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;

public class GameCenterController: MonoBehaviour
{

    public const string COMICS_1 = "Comics_1";
    public const string COMICS_2 = "Comics_2";
    public const string COMICS_3 = "Comics_3";
    public const string COMICS_4 = "Comics_4";
    public const string COMICS_5 = "Comics_5";
    public const string CRYSTAL_BUY = "BUY_CRYSTALS";
    public const string BUY_UNLIM_ENERGY = "BUY_UNLIM_ENERGY";
    public const string ACTION_BUY = "BUY_ACTION";
    public const string NEW_LOCATION_MONEY = "BUY_DEV_HELP";

    public GameObject buttonSocial;

    void Awake()
    {
        buttonSocial.SetActive(false);
    }

    void Start()
    {
        PlayGamesPlatform.Activate();
        StartCoroutine(LoginCoroutine());
    }

    public static bool socialInited { get; private set; }

    public void ShowAchievementsPanel()
    {
            Social.ShowAchievementsUI();
    }

    void OnApplicationPause(bool value)
    {
    }

    IEnumerator LoginCoroutine()
    {
        // A stored failure skips sign-in entirely on later launches.
        if (PlayerPrefs.GetInt("NO_GPG_ACC") == 1)
            yield break;
        yield return new WaitForSeconds(1f);

        // Exceptions thrown while authentication starts are logged instead of propagating out of
        // the coroutine.
        try
        {
            SetupGameCenter();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    void SetupGameCenter()
    {
        // Users who are already signed in skip the prompt and go straight to the enabled state.
        if (!(Social.Active as PlayGamesPlatform).localUser.authenticated)
        {
            (Social.Active as PlayGamesPlatform).Authenticate((bool success) =>
            {
                if (success)
                {
                    socialInited = true;
                }
                else
                {
                    Debug.Log("Authentication failed");
                   // The failure is persisted, so LoginCoroutine will not try again on later
                   // launches.
                   RegisterNoAccAction();
                }

                // After success or failure alike, achievements are rechecked when the controller
                // exists, and the button is updated.
                if (AchievementsController.instance != null)
                {
                    AchievementsController.instance.Checkachievements();
                }
                CheckAndSetButtonEnabled();
            });
        }
        else
        {
            socialInited = true;
            CheckAndSetButtonEnabled();
        }
    }

    void CheckAndSetButtonEnabled()
    {
        // Shown only after a successful sign-in; it stays hidden after a failure.
        buttonSocial.SetActive(socialInited);
    }

    /// <summary>
    /// Reports by ID without checking socialInited; exceptions are logged, not rethrown.
    /// </summary>
    public static void ReportAchievement(string stage, Action<bool> callback)
    {
        try
        {
            (Social.Active as PlayGamesPlatform).UnlockAchievement(stage, callback);
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public static void ReportAchievement(AchievementStage stage, Action<bool> callback)
    {
        // Does nothing until sign-in has succeeded.
        if (!socialInited)
            return;
        string well = stage.achievementData.numberInGameCenter.ToString();
        if (well.Length == 1)
            well = "0" + well;
        // Uses the Android ID of the condition at indexInAchievement within the stage's
        // achievement.
        try
        {
            (Social.Active as PlayGamesPlatform).UnlockAchievement(stage.achievementData.conditions[stage.indexInAchievement].AndroidID, callback);
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public static void ReportEvent(string code, Hashtable hash)
    {
        // The event is dispatched before the debug-build check, so it fires in every build.
        SocialEvents.AnaliticsEvent.Call(code, hash);

        if (Debug.isDebugBuild)
            return;

        Dictionary<string, object> hashD = new Dictionary<string, object>();

        foreach (object key in hash.Keys)
        {
            hashD.Add(key.ToString(), hash[key]);
        }
    }

    public static void RegisterNoAccAction()
    {
        // Save writes the flag to storage at once rather than waiting for a later save.
        PlayerPrefs.SetInt("NO_GPG_ACC", 1);
        PlayerPrefs.Save();
    }
}
