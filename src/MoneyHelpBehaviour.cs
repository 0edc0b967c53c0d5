using UnityEngine;

/// <summary>
/// A real-money gift to the developers; it grants nothing.
/// </summary>
public class MoneyHelpBehaviour : AbstractItem
{
    public Sprite icon;

    public override Sprite GetIcon()
    {
        return icon;
    }

    public override bool ClickFromPanel()
    {
        return false;
    }

    public override void OnBuy(bool b)
    {
        BillingController.instance.BuyItem(storeID);
    }
}
