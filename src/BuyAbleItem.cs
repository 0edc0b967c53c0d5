using UnityEngine;

/// <summary>
/// The price of an item that can be bought, and its currency; Real goes through billing.
/// </summary>
public class BuyAbleItem : MonoBehaviour
{
    public enum CurrencyType
    {
        Gold,
        Crystals,
        Real
    }

    public CurrencyType Currency;

    public int Price;

    public int GetPrice()
    {
        return Price;
    }

    public CurrencyType GetCurrencyType()
    {
        return Currency;
    }
}
