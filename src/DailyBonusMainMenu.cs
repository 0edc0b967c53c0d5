/*
 * Runs the once-a-day bonus box on the main menu. Start reads the last claim date from PlayerPrefs
 * and, if a day has passed and the saved game version allows it, shows and animates the box. A
 * click pulses the button and grants one random award from the list, writing gold, crystals or an
 * item straight into DBController records and showing each part through the window. After a normal
 * claim an ad can grant a second award, and the static Instance lets the window ask whether that
 * second award is still open.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;

public class DailyBonusMainMenu : MonoBehaviour
{

    private const string LAST_DATE_PLAYERPREF = "last_date_daily";

    /// <summary>
    /// Set in Awake; the window reads it to decide whether to close after an award.
    /// </summary>
    public static DailyBonusMainMenu Instance;

    [SerializeField]
    private RectTransform _dailyBonusBox;

    [SerializeField]
    private DailyBonusMainMenuWindow _dailyBonusMainMenuWindow;

    [SerializeField]
    private List<DailyBonusMainMenuAward> _awards;

    [SerializeField]
    private Sprite _goldSprite, _crystalSprite;

    private DateTime _lastDate;
    private bool _canOpenToday;
    private bool _canGetDoubleBonus;

    private DBParametrData _dataGold;
    private DBParametrData _dataCrystals;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Load();

        if (!CanGetBonus())
        {
            _dailyBonusBox.gameObject.SetActive(false);
        }
        else
        {
            _dailyBonusBox.gameObject.SetActive(true);
            StartBoxAnimation();
        }
    }

    private void Load()
    {
        if (!PlayerPrefs.HasKey(LAST_DATE_PLAYERPREF))
        {
            // On a first run this stores yesterday, so the bonus is open at once.
            SetLastDate(UnbiasedTime.Now().AddDays(-1));
        }
        
        try
        {
            // The stored string has no time of day, so it parses to midnight and day differences
            // come out as whole numbers; on a parse error _lastDate keeps its default value.
            _lastDate = DateTime.Parse( PlayerPrefs.GetString(LAST_DATE_PLAYERPREF));
        }
        catch(Exception e)
        {
            Debug.LogError(e);
        }
        
        // A last date after today, as when the clock is set back, closes both claims.
        if ((float)(UnbiasedTime.Now().Date - _lastDate).TotalDays < 0)
        {
            _canOpenToday = false;
            _canGetDoubleBonus = false;
            return;
        }

        // Example: a date stored yesterday gives 1 day, so the box opens; a date stored today
        // gives 0, and both flags stay false.
        if (Mathf.RoundToInt((float)(UnbiasedTime.Now().Date - _lastDate).TotalDays) >= 1)
        {
            _canOpenToday = true;
            _canGetDoubleBonus = InGameAdController.CanShowAD(InGameAdController.AD_SOURCES.DOUBLE_DAILY_BONUS);
        }
    }

    public void BoxButtonClick(GameObject button)
    {
        // Reset first so a repeated click starts from normal size; the claim runs 0.3 s later,
        // when the shrink ends.
        button.transform.localScale = Vector3.one;

        Sequence s = DOTween.Sequence();
        s.Append(button.transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), 0.2f)).Append(button.transform.DOScale(Vector3.one, 0.1f).OnComplete(() =>
        {
            OnGetBonus(false);
        }));
        s.Play();
    }

    private void OnGetBonus(bool doubleBonus)
    {
        Debug.Log("GetBonus " + _canOpenToday + ":" + doubleBonus);
        // A normal claim needs today's box open; a double claim skips that check and needs only
        // the ad flag.
        if (!_canOpenToday && !doubleBonus)
        {
            return;
        }

        if (doubleBonus && !_canGetDoubleBonus)
        {
            return;
        }

        _canOpenToday = false;

        //get random bonus
        DailyBonusMainMenuAward award = _awards.Random();
        // One award may hold an item, crystals and gold together; each part that is set is granted
        // and shown.
        if (award.Item != null)
        {
            AddItem(award.Item);
            ShowAward(award.Item.GetIcon());
        }

        if (award.Crystals != 0)
        {
            AddCrystals(award.Crystals);
            ShowAward(_crystalSprite, award.Crystals);
        }

        if (award.Gold != 0)
        {
            AddGold(award.Gold);
            ShowAward(_goldSprite, award.Gold);
        }

        // Saving now makes the next Load count 0 days until the date changes.
        SetLastDate(UnbiasedTime.Now());

        if (doubleBonus)
        {
            _canGetDoubleBonus = false;
            _dailyBonusMainMenuWindow.Hide();
        }

        // After a normal claim, the double button appears only while an ad is available.
        if (doubleBonus)
        {
            _dailyBonusMainMenuWindow.DoubleBonusButtonActive(false);
        }
        else if (_canGetDoubleBonus)
        {
            _dailyBonusMainMenuWindow.DoubleBonusButtonActive(true);
        }

        StopBoxAnimation();
        // Hides the box object; later calls such as the ad callback still run on this instance.
        gameObject.SetActive(false);
    }

    public void TryGetDoubleBonus()
    {
        if (InGameAdController.CanShowAD(InGameAdController.AD_SOURCES.DOUBLE_DAILY_BONUS))
        {
            // The award is granted only when the ad callback reports success.
            InGameAdController.ShowAd(OnGetDoubleBonus, InGameAdController.AD_SOURCES.DOUBLE_DAILY_BONUS);
        }
    }

    private void OnGetDoubleBonus(bool adsResult)
    {
        if (!adsResult)
        {
            return;
        }
        OnGetBonus(true);
    }
    
    private bool CanGetBonus()
    {
        if(!Singleton<DBController>.Instance.IsSetGameVersionPlayerPref())
        {
            return false;
        }
        
        // Both checks need a game version stored by DBController of at least 2277; otherwise the
        // box stays hidden.
        if(Singleton<DBController>.Instance.GetGameVersion() < 2277)
        {
            return false;
        }
        return _canOpenToday;
    }

    /// <summary>
    /// Two looping sequences run together: a 30-unit bob and a Y squash-stretch; 99999 loops keeps
    /// them going until killed. Both target the box, so killing the box's tweens stops them.
    /// </summary>
    private void StartBoxAnimation()
    {
        Sequence seq = DOTween.Sequence();
        seq
            .AppendInterval(0.1f)
            .Append(_dailyBonusBox.DOAnchorPosY(30, 0.4f))
            .Append(_dailyBonusBox.DOAnchorPosY(0, 0.4f))
            .AppendInterval(0.1f)
            .SetLoops(99999)
            .SetTarget(_dailyBonusBox);
        seq.Play();

        Sequence seq2 = DOTween.Sequence();
        seq2.Append(_dailyBonusBox.DOScaleY(0.9f, 0.1f))
            .Append(_dailyBonusBox.DOScaleY(1.1f, 0.2f))
            .Append(_dailyBonusBox.DOScaleY(1.0f, 0.2f))
            .Append(_dailyBonusBox.DOScaleY(1.1f, 0.2f))
            .Append(_dailyBonusBox.DOScaleY(1.0f, 0.2f))
            .Append(_dailyBonusBox.DOScaleY(1.0f, 0.1f))
            .SetLoops(99999)
            .SetTarget(_dailyBonusBox);
        seq2.Play();
    }

    private void StopBoxAnimation()
    {
        DOTween.Kill(_dailyBonusBox,false);
    }

    private void SetLastDate(DateTime lastDate)
    {
        // ToLongDateString keeps only the date, which Load parses back with DateTime.Parse.
        PlayerPrefs.SetString(LAST_DATE_PLAYERPREF, lastDate.ToLongDateString());
        PlayerPrefs.Save();
    }

    public void ShowDailyBonusMainMenuWindow()
    {
        _dailyBonusMainMenuWindow.Show();
        // Opening the window by hand never shows the double button; OnGetBonus turns it on.
        _dailyBonusMainMenuWindow.DoubleBonusButtonActive(false);
    }

    private void ShowAward(Sprite icon, int count = 0)
    {
        _dailyBonusMainMenuWindow.ShowAward(icon, count);
    }

    private void AddGold(int gold)
    {
        // The record is fetched once and cached; if DBController has none, the gold is dropped.
        if (_dataGold == null)
        {
            _dataGold = Singleton<DBController>.Instance.GetParamData(200, 0);
        }

        if (_dataGold == null)
        {
            return;
        }
        _dataGold.IntValue += gold;
        Singleton<DBController>.Instance.AddObject(_dataGold, false);
    }

    private void AddCrystals(int crystals)
    {
        // Same caching as AddGold; a missing record drops the crystals.
        if (_dataCrystals == null)
        {
            _dataCrystals = Singleton<DBController>.Instance.GetParamData(100, 0);
        }

        if (_dataCrystals == null)
        {
            return;
        }
        _dataCrystals.IntValue += crystals;
        Singleton<DBController>.Instance.AddObject(_dataCrystals, false);
    }

    private void AddItem(AbstractItem item)
    {
        // The bag is not here, so the item goes into its saved record: the first empty slot, or
        // one after the last.
        DBParametrData bag = Singleton<DBController>.Instance.GetParamData(InventoryItemsController.PARAM_ID, 0) ?? new DBParametrData(InventoryItemsController.PARAM_ID, 0);
        // An empty or null string splits into one empty entry, so the first item lands in slot 0;
        // a list of three entries with the second one empty gets the item at index 1.
        List<string> guids = (bag.StringValue ?? string.Empty).Split(InventoryItemsController.SEPARATOR).ToList();
        int slot = guids.IndexOf(string.Empty);
        if (slot < 0)
        {
            guids.Add(item.ItemGUIDString);
        }
        else
        {
            guids[slot] = item.ItemGUIDString;
        }
        bag.StringValue = string.Join(InventoryItemsController.SEPARATOR.ToString(), guids.ToArray());
        Singleton<DBController>.Instance.AddObject(bag, false);
    }

    public bool CanGetDoubleBonus()
    {
        return _canGetDoubleBonus;
    }
}

[Serializable]
public class DailyBonusMainMenuAward
{
    public AbstractItem Item;
    public int Gold;
    public int Crystals;
}
