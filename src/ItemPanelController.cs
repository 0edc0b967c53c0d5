using System;
using UnityEngine;

/// <summary>
/// Opens and closes the bag and handles slot taps: an item used from the panel (ClickFromPanel)
/// leaves its slot; a blocked slot opens the shop. blockAnything stops windows and the bag.
/// </summary>
public class ItemPanelController : Singleton<ItemPanelController>
{
    public static bool blockAnything;

    public static Action<InventoryElement> OnClickToSlot;

    public NewBagPanel bagPanel;

    public ItemPanelController()
    {
        instance = this;
    }

    protected override void Awake()
    {
        base.Awake();
        OnClickToSlot = ClickToSlot;
    }

    public void Open()
    {
        if (blockAnything || InterfaceController.instance.IsAnyWindowsOpened())
        {
            return;
        }
        bagPanel.Show();
    }

    public void Close(bool force)
    {
        bagPanel.Hide(force);
    }

    public bool IsOpened()
    {
        return bagPanel.IsOpened();
    }

    private void ClickToSlot(InventoryElement element)
    {
        if (blockAnything)
        {
            return;
        }
        if (element.item == null)
        {
            if (Singleton<InventoryItemsController>.Instance.IsBlocked(element.slotNumber))
            {
                Close(true);
                Singleton<DonatPopup>.Instance.Show();
            }
            return;
        }
        if (!element.item.CanClick())
        {
            return;
        }
        if (element.item.ClickFromPanel())
        {
            AchievementEvents.OnProgressAddWithItem.Call(AchievementConditionTypes.USE_ITEM, element.item);
            Singleton<InventoryItemsController>.Instance.RemoveFromSlot(element.slotNumber);
            Close(false);
        }
    }
}
