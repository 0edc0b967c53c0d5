using System;
using UnityEngine;

/// <summary>
/// The game's own layer over the ASC SDK: rewarded videos with their answer to one caller, the
/// free-crystals videos (a wait between two, a cap a day), dog prices of this build and quitting.
/// </summary>
public class ASCSDKManager : MonoBehaviour
{
    private const string FREE_CRYSTALS_TIME_PLAYERPREF = "asc_free_crystals_time";
    private const string FREE_CRYSTALS_DAY_PLAYERPREF = "asc_free_crystals_day";
    private const string FREE_CRYSTALS_COUNT_PLAYERPREF = "asc_free_crystals_count";

    /// <summary>
    /// Seconds between two free-crystals videos (the shop's "等待5:00").
    /// </summary>
    private const int FREE_CRYSTALS_DELAY = 5 * 60;

    /// <summary>
    /// Free-crystals videos a day.
    /// </summary>
    private const int FREE_CRYSTALS_PER_DAY = 5;

    public static ASCSDKManager Instance;

    /// <summary>
    /// Crystal prices of the dogs in this build, in the dog list's order; 0 keeps the bundle's.
    /// </summary>
    [SerializeField]
    private int[] _dogPrices = new int[0];

    private Action<bool> _videoCallback;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Sets each dog's PriceInCrystals from _dogPrices.
    /// </summary>
    public static void FixDogPrice()
    {
        int[] prices = Instance._dogPrices;
        var dogs = DogsController.GetDogs();
        for (int i = 0; i < dogs.Count && i < prices.Length; i++)
        {
            if (prices[i] > 0)
            {
                dogs[i].PriceInCrystals = prices[i];
            }
        }
    }

    public bool IsVideoShowing
    {
        get { return _videoCallback != null; }
    }

    /// <summary>
    /// Shows a rewarded video; callback gets whether it was watched to the end.
    /// </summary>
    public void ShowVideo(Action<bool> callback)
    {
        _videoCallback = callback;
        ASCSDKInterface.Instance.ShowVideo();
    }

    /// <summary>
    /// The SDK's answer to a video. Purchaser wires it once per scene, so only the first call of
    /// an answer reaches the waiting callback.
    /// </summary>
    public void VideoCallback(bool success)
    {
        if (_videoCallback == null)
        {
            return;
        }
        Action<bool> callback = _videoCallback;
        _videoCallback = null;
        callback(success);
    }

    private static DateTime Today
    {
        get { return UnbiasedTime.Now().Date; }
    }

    private static int WatchedToday()
    {
        if (PlayerPrefs.GetString(FREE_CRYSTALS_DAY_PLAYERPREF, string.Empty) != Today.ToBinary().ToString())
        {
            return 0;
        }
        return PlayerPrefs.GetInt(FREE_CRYSTALS_COUNT_PLAYERPREF, 0);
    }

    private static double SecondsToReady()
    {
        if (!PlayerPrefs.HasKey(FREE_CRYSTALS_TIME_PLAYERPREF))
        {
            return 0;
        }
        DateTime last = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(FREE_CRYSTALS_TIME_PLAYERPREF)));
        return FREE_CRYSTALS_DELAY - (UnbiasedTime.UtcNow() - last).TotalSeconds;
    }

    /// <summary>
    /// The wait since the last free-crystals video is over.
    /// </summary>
    public bool IsReadyFreeCrystals()
    {
        return SecondsToReady() <= 0;
    }

    /// <summary>
    /// Today's free-crystals videos are not used up.
    /// </summary>
    public bool IsCountReadyFreeCrystals()
    {
        return WatchedToday() < FREE_CRYSTALS_PER_DAY;
    }

    /// <summary>
    /// The wait left, as m:ss.
    /// </summary>
    public string ReadyFreeCrystalsTimer()
    {
        int seconds = Mathf.Max(0, Mathf.CeilToInt((float)SecondsToReady()));
        return seconds / 60 + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>
    /// Shows a free-crystals video; a watched one counts for the day, starts the wait and credits
    /// the crystals.
    /// </summary>
    public void ShowFreeCrystalVideo()
    {
        ShowVideo(delegate(bool watched)
        {
            if (!watched)
            {
                return;
            }
            int count = WatchedToday() + 1;
            PlayerPrefs.SetString(FREE_CRYSTALS_DAY_PLAYERPREF, Today.ToBinary().ToString());
            PlayerPrefs.SetInt(FREE_CRYSTALS_COUNT_PLAYERPREF, count);
            PlayerPrefs.SetString(FREE_CRYSTALS_TIME_PLAYERPREF, UnbiasedTime.UtcNow().ToBinary().ToString());
            PlayerPrefs.Save();
            Singleton<CrystalController>.Instance.OnShowAD();
        });
    }

    public void Quit()
    {
        Application.Quit();
    }
}
