using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// A scroll offer: a real-money pack of any of energy days, a wear with a buff, and a random
/// number of crystals. Opening it shows the shop's scroll mode.
/// </summary>
public class ActionScrollBehaviour : AbstractItem
{
    [Flags]
    public enum ActionScrollTypes
    {
        ENERGY = 1,
        WEAR = 2,
        CRYSTALS = 4
    }

    public ActionScrollTypes type;

    public Sprite icon;

    /// <summary>
    /// The buff of the wear the scroll gives.
    /// </summary>
    public BuffType buff;

    public int energyDays = 1;

    public int crystalsMin;

    public int crystalsMax;

    /// <summary>
    /// A new random count, from crystalsMin to crystalsMax, on each read.
    /// </summary>
    public int crystalsCountSize
    {
        get { return Random.Range(crystalsMin, crystalsMax + 1); }
    }

    public override Sprite GetIcon()
    {
        return icon;
    }

    /// <summary>
    /// Opens the offer; the scroll stays where it is.
    /// </summary>
    public override bool ClickFromPanel()
    {
        Singleton<DonatPopup>.Instance.ShowAsScroll(this);
        return false;
    }

    public override void OnBuy(bool b)
    {
        BillingController.instance.BuyItem(storeID);
    }
}
