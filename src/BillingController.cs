using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's side of billing: starts purchases through Purchaser, keeps PurchaseNow while one
/// runs and hands each answer of the store to the caller that asked. One lives in each scene
/// that holds a Purchaser.
/// </summary>
public class BillingController : MonoBehaviour
{
    private const string NO_PRICE_TEXT = "-";

    public static BillingController instance;

    public static event Action<bool> OnChangePurchaisenowProperty;

    private static bool purchaseNow;

    public BillingController()
    {
        instance = this;
    }

    /// <summary>
    /// True from BuyItem until the store answers.
    /// </summary>
    public static bool PurchaseNow
    {
        get { return purchaseNow; }
        private set
        {
            if (purchaseNow == value)
            {
                return;
            }
            purchaseNow = value;
            if (OnChangePurchaisenowProperty != null)
            {
                OnChangePurchaisenowProperty(value);
            }
        }
    }

    public static bool CanGetPrice()
    {
        return Singleton<Purchaser>.Instance != null && Singleton<Purchaser>.Instance.IsInitialized();
    }

    /// <summary>
    /// The ASC product's price, kept in fen, as yuan; "-" for an unknown product.
    /// </summary>
    public static string GetPrice(string id)
    {
        if (!CanGetPrice())
        {
            return NO_PRICE_TEXT;
        }
        ASCPayParams product = Singleton<Purchaser>.Instance.AscBillProducts.FirstOrDefault(p => p.productId == id);
        if (product == null)
        {
            return NO_PRICE_TEXT;
        }
        return "¥" + (product.price / 100m).ToString("0.##");
    }

    public void FillDonatSettings(DonatPopup popup)
    {
        popup.FillBillingProducts(Singleton<Purchaser>.Instance.AscBillProducts);
        popup.FillBillingProductsTutti();
    }

    public void BuyItem(string storeID)
    {
        PurchaseNow = true;
        if (!Singleton<Purchaser>.Instance.BuyProductID(storeID))
        {
            PurchaseNow = false;
        }
    }

    /// <summary>
    /// The store's answer. Purchaser wires it once per scene, so a controller of a scene that is
    /// gone ignores it. A paid answer goes to the main-menu shop's callback when one was given,
    /// else to the in-game shop (or waits in Purchaser.restoredProducts while it cannot take it);
    /// an unpaid one credits nothing.
    /// </summary>
    public void OnFinishTransaction(string id, bool success)
    {
        if (instance != this)
        {
            return;
        }
        PurchaseNow = false;
        Purchaser purchaser = Singleton<Purchaser>.Instance;
        Action<string, bool> callback = purchaser._callback;
        if (callback != null)
        {
            callback(id, success);
        }
        else if (success)
        {
            if (!LoadingScreen.IS_LOADING_NOW && Singleton<DonatPopup>.Instance != null)
            {
                DonatPopup.FinishBuy(id, true);
            }
            else
            {
                purchaser.restoredProducts.Add(id);
            }
        }
    }

    public void OnFinishTransaction(PurchaseEventArgs args)
    {
        OnFinishTransaction(args.purchasedProduct.definition.id, true);
    }

    /// <summary>
    /// Asks the store to restore, then grants what it holds as restored.
    /// </summary>
    public void RestoreCompletedTransactions()
    {
        Singleton<Purchaser>.Instance.RestorePurchases();
        Singleton<DonatPopup>.Instance.FinishRestore(Singleton<Purchaser>.Instance.restoredProducts);
    }
}
