using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The location choice: one button per LevelController.buyLocationItem entry, bought (go there) or
/// priced (buy through billing; LevelController.OnBoughtDonatItem records a paid one and refreshes).
/// </summary>
public class LocationChoiseWindow : Singleton<LocationChoiseWindow>, IWindow
{
    public Button[] locationButtons;
    public GameObject[] lockIcons;
    public Text[] priceTexts;

    public LocationChoiseWindow()
    {
        instance = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        RefreshButtons();
        // The main menu has no in-game interface.
        if (InterfaceController.instance != null)
        {
            InterfaceController.instance.RegisterOpenedValue(gameObject, true);
        }
        UIEvents.OnWindowShow.Call(this);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // The main menu has no in-game interface.
        if (InterfaceController.instance != null)
        {
            InterfaceController.instance.RegisterOpenedValue(gameObject, false);
        }
        UIEvents.OnWindowHide.Call(this);
    }

    public void RefreshButtons()
    {
        List<LocationDonatItem> items = Singleton<LevelController>.Instance.buyLocationItem;
        for (int i = 0; i < locationButtons.Length; i++)
        {
            bool exists = i < items.Count;
            locationButtons[i].gameObject.SetActive(exists);
            if (!exists)
            {
                continue;
            }
            bool bought = LevelController.IsBoughtSecondLocation(items[i].storeID);
            lockIcons[i].SetActive(!bought);
            priceTexts[i].text = bought || !BillingController.CanGetPrice() ? string.Empty : BillingController.GetPrice(items[i].storeID);
        }
    }

    /// <summary>
    /// The button of buyLocationItem[index].
    /// </summary>
    public void Choose(int index)
    {
        LocationDonatItem item = Singleton<LevelController>.Instance.buyLocationItem[index];
        if (!LevelController.IsBoughtSecondLocation(item.storeID))
        {
            // A paid answer records the location (and refreshes the buttons); an unpaid one does nothing.
            Singleton<Purchaser>.Instance.BuyProductID(item.storeID, (id, paid) =>
            {
                if (paid)
                {
                    LevelController.OnBoughtDonatItem(id, false);
                }
            });
            return;
        }
        Hide();
        Singleton<LevelController>.Instance.GoToLocation(item.location);
    }
}
