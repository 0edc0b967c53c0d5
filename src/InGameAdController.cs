/*
 * Gates rewarded video ads by a per-source cooldown and hands the result back to the caller.
 * ShowAd mutes sound, asks ASCSDKManager for a video and starts WaitingCoroutine. That coroutine
 * waits until the static OnFinish callback clears waitingCallBack and any app pause has ended. It
 * then unmutes, runs the caller's callback and, on success, stamps the source's time. Timestamps
 * are held in saves, marked in needSaveTypes, and reach DBController only when Save is called;
 * Load reads them back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExEvent;
using GsSdkNative;
using ModerationManager;
using UnityEngine;
using Random = UnityEngine.Random;

public class InGameAdController : EventBehaviour {

    public enum AD_SOURCES {
        ROLL = 0,
        REVIVE_SPEED_ONE = 1,
        REVIVE_SPEED_TWO = 2,
        DOUBLE_DAILY_BONUS = 3,
        ENERGY = 4,
        GAMEBY_AD = 6,
        TRIAL_DOG = 7,
        STONE_TNT = 8
    }

    private static DateTime DATA_MIN = DateTime.MinValue;

    public delegate void OnFinishDelegate(bool elem);

    public static OnFinishDelegate OnFinish;

    private static IADSBehaviour behaviour;

    private static Dictionary<AD_SOURCES, DBParametrData> saves = new Dictionary<AD_SOURCES, DBParametrData>();
    private static List<AD_SOURCES> needSaveTypes = new List<AD_SOURCES>();

    /// <summary>
    /// Set in Awake; ShowAd starts its coroutine on this instance, so Awake must have run first.
    /// </summary>
    private static InGameAdController Instance = null;

    /// <summary>
    /// These fields hold a single pending request; a second ShowAd before the first finishes
    /// overwrites its callback and source.
    /// </summary>
    private static bool waitingCallBack = false;
    private static bool nextResult;
    private static AD_SOURCES nextResultType;
    private static bool waitingpause;
    private static Action<bool> nextCallback;

    /// <summary>
    /// Cooldown in hours per source. ROLL waits 1 hour and ENERGY 4. A value of 0 means no
    /// cooldown, and no timestamp is saved or loaded for that source.
    /// </summary>
    private static Dictionary<AD_SOURCES, float> ColdownHoursForAd = new Dictionary<AD_SOURCES, float> {
        {AD_SOURCES.ROLL, 1},
        {AD_SOURCES.REVIVE_SPEED_ONE, 0},
        {AD_SOURCES.REVIVE_SPEED_TWO, 0},
        {AD_SOURCES.DOUBLE_DAILY_BONUS, 0},
        {AD_SOURCES.ENERGY, 4},
        {AD_SOURCES.GAMEBY_AD, 0},
        {AD_SOURCES.TRIAL_DOG, 0},
        {AD_SOURCES.STONE_TNT, 0}
    };

    protected override void Awake() {
        base.Awake();
        Instance = this;
        // The SDK result is routed through this static delegate to OnFinishMethod, which stores it
        // and ends the wait.
        OnFinish = OnFinishMethod;
        behaviour = new ASCAdsBehaviour();
    }

    private IEnumerator Start() {
        if ((behaviour != null)) behaviour.Init();
        yield return null;
    }

    private void OnFinishMethod(bool elem) {
        nextResult = elem;
        waitingCallBack = false;
    }

    public static bool CanShowAD(AD_SOURCES type) {
        if ((!IsReady())) return false;
        return !IsColdownActive(type);
    }

    private static bool IsReady() {
        if ((behaviour == null)) return false;
        if ((SpecialActionsController.IsFullGameActive())) return false;
        return behaviour.isReady();
    }

    public static void ShowAd(Action<bool> callback, AD_SOURCES type) {
        nextCallback = callback;
        nextResultType = type;
        waitingCallBack = true;
        SoundsController.instance.ADMute(true);
        Instance.StartCoroutine(Instance.WaitingCoroutine());
        // The video's completion callback forwards its success flag to OnFinish.
        ASCSDKManager.Instance.ShowVideo(delegate(bool b) { OnFinish(b); });
    }


    private IEnumerator WaitingCoroutine() {
        waitingpause = false;
        // While waiting, VegetableAutoSleepController.RegisterAction(false) is called every frame
        // if that controller exists.
        while ((waitingCallBack || waitingpause)) {
            yield return null;
            if ((VegetableAutoSleepController.instance))
                VegetableAutoSleepController.instance.RegisterAction(false);
        }

        yield return null;
        SoundsController.instance.ADMute(false);
        if ((VegetableAutoSleepController.instance))
            VegetableAutoSleepController.instance.RegisterAction(false);
        nextCallback(nextResult);
        // The cooldown stamp is written only after a successful ad, and after the caller's
        // callback has run.
        if (nextResult) SaveTime(nextResultType);
    }

    public static bool IsADShowing() {
        return waitingCallBack | waitingpause;
    }

    /// <summary>
    /// A pause during an ad sets waitingpause, so the coroutine keeps waiting until the app
    /// resumes; resuming always clears it.
    /// </summary>
    private void OnApplicationPause(bool b) {
        if ((!b))
            waitingpause = false;
        else if ((waitingCallBack)) waitingpause = true;
    }

    public static bool IsColdownActive(AD_SOURCES type) {
        if (ColdownHoursForAd[type] == 0) return false;
        // Compares hours since the last show with the cooldown. ENERGY shown 3 hours ago gives 3 <
        // 4, so the cooldown is active. A source never shown dates from DateTime.MinValue and is
        // inactive.
        return Mathf.Abs((float) (UnbiasedTime.UtcNow() - GetDateTime(type)).TotalHours) <
               ColdownHoursForAd[type];
    }

    public static double GetLeftTime(AD_SOURCES type) {
        if (ColdownHoursForAd[type] == 0) return 0;
        // Seconds left: ENERGY's 4 hours are 14400 s, so one hour after a show this returns 10800.
        // The result goes negative once the cooldown has passed.
        return ((ColdownHoursForAd[type]) * 60 * 60) -
               Mathf.Abs((float) (UnbiasedTime.UtcNow() - GetDateTime(type)).TotalSeconds);
    }

    private static DateTime GetDateTime(AD_SOURCES type) {
        DBParametrData tempData;
        // A source with no stored entry reports DateTime.MinValue.
        if (!saves.TryGetValue(type, out tempData))
            return DATA_MIN;
        else
            return tempData.DateTimeValue;
    }

    public static void Save() {
        if (needSaveTypes.Any())
        {
            // Each marked entry is written to the database; a source marked twice is written
            // twice, then the marks are cleared.
            for (int i = 0; i < needSaveTypes.Count; i++)
                Singleton<DBController>.Instance.AddObject<DBParametrData>(saves[needSaveTypes[i]], false);
            needSaveTypes.Clear();
        }
    }

    private static void SaveTime(AD_SOURCES type) {
        // Sources with zero cooldown are never recorded.
        if (ColdownHoursForAd[type] == 0) return;
        if (saves.ContainsKey(type))
            saves[type].DateTimeValue = UnbiasedTime.UtcNow();
        else
            saves.Add(type, new DBParametrData((int) type + 5800, 0) {DateTimeValue = UnbiasedTime.UtcNow()});
        // A new entry's database id is the source value plus 5800, so ENERGY (4) uses 5804.
        needSaveTypes.Add(type);
    }

    private static void SaveTime(AD_SOURCES type, DateTime time) {
        if (ColdownHoursForAd[type] == 0) return;
        if (saves.ContainsKey(type))
            saves[type].DateTimeValue = time;
        else
            saves.Add(type, new DBParametrData((int) type + 5800, 0) {DateTimeValue = time});
        needSaveTypes.Add(type);
    }

    public static void Load() {
        // Only sources with a positive cooldown are read; entries already in memory are kept over
        // the stored ones.
        foreach (var pair in ColdownHoursForAd.Where(pair => pair.Value > 0)) {
            var tempParamData = Singleton<DBController>.Instance.GetParamData((int) pair.Key + 5800, 0);
            if ((tempParamData != null) && !saves.ContainsKey(pair.Key))
                saves.Add(pair.Key, tempParamData);
        }
        CheckReviveTimers();
    }

    public static void CheckReviveTimers() {
        double one = (UnbiasedTime.UtcNow() - GetDateTime(AD_SOURCES.REVIVE_SPEED_ONE)).TotalHours;
        double two = (UnbiasedTime.UtcNow() - GetDateTime(AD_SOURCES.REVIVE_SPEED_TWO)).TotalHours;
        var cldn = ColdownHoursForAd[AD_SOURCES.REVIVE_SPEED_ONE];
        // Both revive sources use REVIVE_SPEED_ONE's cooldown. If both have expired nothing
        // changes.
        if (one > cldn && two > cldn) return;

        // Otherwise the expired or older revive source takes the other's timestamp, so both share
        // the more recent time.
        if (one > cldn) SaveTime(AD_SOURCES.REVIVE_SPEED_ONE, GetDateTime(AD_SOURCES.REVIVE_SPEED_TWO));
        else if (two > cldn) SaveTime(AD_SOURCES.REVIVE_SPEED_TWO, GetDateTime(AD_SOURCES.REVIVE_SPEED_ONE));
        else if (one < two) SaveTime(AD_SOURCES.REVIVE_SPEED_TWO, GetDateTime(AD_SOURCES.REVIVE_SPEED_ONE));
        else if (two < one) SaveTime(AD_SOURCES.REVIVE_SPEED_ONE, GetDateTime(AD_SOURCES.REVIVE_SPEED_TWO));
    }

    #region Behavior

    public static void InitBehaviour() {
    }

    /// <summary>
    /// These helpers cast behaviour to ASCAdsBehaviour, the type Awake assigns, so Awake must have
    /// run first.
    /// </summary>
    public static void ShowBannerASCSDK() {
        ((ASCAdsBehaviour) behaviour).ShowBanner();
    }

    public static void HideBannerASCSDK() {
        ((ASCAdsBehaviour) behaviour).HideBanner();
    }

    public static void ShowIntersASCSDK() {
        Debug.Log("Show IntersASCSDK");
        ((ASCAdsBehaviour) behaviour).ShowInters();
    }

    public static void ShowVideoASCSDK() {
        Debug.Log("Show VideoASCSDK");
        ((ASCAdsBehaviour) behaviour).ShowVideo();
    }

    public static void ShowVideoOrIntersASCSDK() {
        Debug.Log("Show VideoOrIntersASCSDK");
        // Falls back to an interstitial when no rewarded video is ready.
        if (((ASCAdsBehaviour) behaviour).IsReadyVideo())
            ((ASCAdsBehaviour) behaviour).ShowVideo();
        else
            ((ASCAdsBehaviour) behaviour).ShowInters();
    }

    public static bool IsReadyVideoASCSDK() {
        return ((ASCAdsBehaviour) behaviour).IsReadyVideo();
    }

    public static void GiftBag() {
        ((ASCAdsBehaviour) behaviour).GiftBag();
    }

    public static void SendUserInfo() {
        ((ASCAdsBehaviour) behaviour).SendUserInfo();
    }

    #endregion
}
