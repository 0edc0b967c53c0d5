using System;
using UnityEngine;

/// <summary>
/// The in-game daily bonus (the shop's BONUS mode): one claim a calendar day; claims on days in a
/// row raise the combo (up to MAX_COMBO) and with it the day's award; a missed day starts again.
/// </summary>
public class DailyBonusController : MonoBehaviour
{
    private const string DATE_PLAYERPREF = "daily_bonus_date";
    private const string COMBO_PLAYERPREF = "daily_bonus_combo";
    private const int MAX_COMBO = 10;

    public static DailyBonusController instance;

    /// <summary>
    /// The award of each combo day, with its count; the last one serves the days after it.
    /// </summary>
    public AbstractItem[] dayItems;

    public int[] dayCounts;

    private void Awake()
    {
        instance = this;
    }

    private DateTime LastDate
    {
        get
        {
            return PlayerPrefs.HasKey(DATE_PLAYERPREF)
                ? DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(DATE_PLAYERPREF)))
                : DateTime.MinValue;
        }
    }

    private bool ClaimedToday()
    {
        return LastDate == UnbiasedTime.Now().Date;
    }

    /// <summary>
    /// Today's combo, from 0: the last claim's plus one when it was yesterday, the same once
    /// claimed today, else 0.
    /// </summary>
    public int GetDayCombo()
    {
        int combo = PlayerPrefs.GetInt(COMBO_PLAYERPREF, 0);
        if (ClaimedToday())
        {
            return combo;
        }
        if (LastDate == UnbiasedTime.Now().Date.AddDays(-1))
        {
            return Mathf.Min(combo + 1, MAX_COMBO);
        }
        return 0;
    }

    public AbstractItem GetItem()
    {
        return dayItems[Mathf.Min(GetDayCombo(), dayItems.Length - 1)];
    }

    public int GetItemCount()
    {
        return dayCounts[Mathf.Min(GetDayCombo(), dayCounts.Length - 1)];
    }

    public void OnGetBonus()
    {
        if (ClaimedToday())
        {
            return;
        }
        int combo = GetDayCombo();
        Grant();
        PlayerPrefs.SetInt(COMBO_PLAYERPREF, combo);
        PlayerPrefs.SetString(DATE_PLAYERPREF, UnbiasedTime.Now().Date.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Claims today's bonus through a rewarded ad: a watched ad grants it twice, an unwatched one
    /// once.
    /// </summary>
    public void TryGetDoubleBonus()
    {
        if (ClaimedToday() || !InGameAdController.CanShowAD(InGameAdController.AD_SOURCES.DOUBLE_DAILY_BONUS))
        {
            return;
        }
        InGameAdController.ShowAd(delegate(bool watched)
        {
            if (ClaimedToday())
            {
                return;
            }
            OnGetBonus();
            if (watched)
            {
                Grant();
            }
        }, InGameAdController.AD_SOURCES.DOUBLE_DAILY_BONUS);
    }

    private void Grant()
    {
        GetItem().OnGetByRoll(GetItemCount(), true);
    }
}
