using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Special offers: grants a bought or restored offer (ActionBehaviour) by its store id, keeps the
/// full game's flag (no ads while it is on), the welcome offer's 24 hours from the first launch
/// and the weekly offer's timer.
/// </summary>
public class SpecialActionsController : Singleton<SpecialActionsController>
{
    /// <summary>
    /// The first launch's time (UTC, DateTime.ToBinary), as DonatWindowElement reads it.
    /// </summary>
    private const string FIRST_LAUNCH_PLAYERPREF = "action_first_launch";

    private const string FULL_GAME_PLAYERPREF = "full_game_active";

    private const int WELCOME_HOURS = 24;

    public FullGameActionBehaviour FullGameActionBehaviour;

    public ActionBehaviour welcomeAction;

    public ActionBehaviour[] actions;

    private bool loaded;

    private bool welcomeShown;

    public SpecialActionsController()
    {
        Singleton<SpecialActionsController>.Instance = this;
    }

    protected override void Awake()
    {
        base.Awake();
        if (!PlayerPrefs.HasKey(FIRST_LAUNCH_PLAYERPREF))
        {
            PlayerPrefs.SetString(FIRST_LAUNCH_PLAYERPREF, UnbiasedTime.UtcNow().ToBinary().ToString());
            PlayerPrefs.Save();
        }
    }

    public static bool IsFullGameActive()
    {
        return PlayerPrefs.GetInt(FULL_GAME_PLAYERPREF, 0) == 1;
    }

    /// <summary>
    /// The location has loaded: the welcome offer may show from now on.
    /// </summary>
    public void OnFullFinishCompleted()
    {
        loaded = true;
    }

    /// <summary>
    /// Shows the welcome offer once a location visit while it runs and is not bought.
    /// </summary>
    public static void CheckWindowWelcome(bool fromSleeping)
    {
        SpecialActionsController controller = Singleton<SpecialActionsController>.Instance;
        if (controller == null || !controller.loaded || controller.welcomeShown || controller.welcomeAction == null)
        {
            return;
        }
        if (controller.GetTimerTime() == null)
        {
            return;
        }
        controller.welcomeShown = true;
        Singleton<DonatPopup>.Instance.ShowAsAction(controller.welcomeAction, fromSleeping);
    }

    /// <summary>
    /// The end of the welcome offer (local time), or null once it is over or bought.
    /// </summary>
    public DateTime? GetTimerTime()
    {
        if (!PlayerPrefs.HasKey(FIRST_LAUNCH_PLAYERPREF) || PlayerPrefs.HasKey(DonatPopup.BUY_ACTION_GOOD_PLAYERPREF))
        {
            return null;
        }
        DateTime end = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(FIRST_LAUNCH_PLAYERPREF))).AddHours(WELCOME_HOURS);
        if (end <= UnbiasedTime.UtcNow())
        {
            return null;
        }
        return end.ToLocalTime();
    }

    /// <summary>
    /// Seconds to the end of the week (Monday 00:00), when the weekly offer changes.
    /// </summary>
    public double GetWeekTimerTime()
    {
        DateTime now = UnbiasedTime.Now();
        int daysLeft = 7 - ((int)now.DayOfWeek + 6) % 7;
        return (now.Date.AddDays(daysLeft) - now).TotalSeconds;
    }

    /// <summary>
    /// The wear the wear offer gives: the first one not bought yet.
    /// </summary>
    public WearBehaviour GetWearForAction()
    {
        return Singleton<DogsController>.Instance.wears.FirstOrDefault(
            w => Singleton<WearController>.Instance.GetState(w.ItemGUIDString) == WearState.NotSold);
    }

    /// <summary>
    /// A paid (or restored) offer: the full game turns its flag on and gives its gold and crystals
    /// on a purchase; other offers grant through FinishBuy, or FinishRestore on a restore.
    /// </summary>
    public void OnFinish(string storeID, bool withEvent, bool isRestore)
    {
        if (FullGameActionBehaviour != null && FullGameActionBehaviour.storeID == storeID)
        {
            PlayerPrefs.SetInt(FULL_GAME_PLAYERPREF, 1);
            PlayerPrefs.Save();
            FullGameActionBehaviour.OnBuy(isRestore);
            BillingEvents.BuyFullGame.Call();
            return;
        }
        ActionBehaviour action = actions.Concat(new[] { welcomeAction }).Concat(Singleton<InventoryItemsController>.Instance.GetDonatItems().OfType<ActionBehaviour>())
            .FirstOrDefault(a => a.storeID == storeID);
        if (action == null)
        {
            Debug.LogError("No special action for " + storeID);
            return;
        }
        if (isRestore)
        {
            action.FinishRestore();
        }
        else
        {
            action.FinishBuy(withEvent);
        }
    }
}
