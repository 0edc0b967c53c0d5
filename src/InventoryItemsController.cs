using System.Linq;
using UnityEngine;

/// <summary>
/// The bag: slots (the first defaultSlotsCount open, more with the worn clothes' Bag bonus), buying
/// items, and the item pools the shop and box rolls draw from. The contents are kept in database
/// parameter 3100 as the slots' item GUIDs.
/// </summary>
public class InventoryItemsController : Singleton<InventoryItemsController>
{
    public const int PARAM_ID = 3100;
    public const char SEPARATOR = ';';

    public InventoryElement[] slots;
    public int defaultSlotsCount = 4;
    public ItemPanelController itemPanelController;

    public AbstractItem crystalItem;
    public GoldAsGoods GoldAsGood;
    public AbstractItem[] donatItems;
    public AbstractItem RandomDefaultItem;
    public AbstractItem[] RandomReplaceDefaultItems;
    public AbstractItem[] randomItems;

    private DBParametrData data;

    public InventoryItemsController()
    {
        instance = this;
    }

    private void Start()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].slotNumber = i;
        }
        Load();
    }

    /// <summary>
    /// Restores the saved GUIDs through UseableItemController's item pool; unknown GUIDs leave the
    /// slot empty.
    /// </summary>
    private void Load()
    {
        data = Singleton<DBController>.Instance.GetParamData(PARAM_ID, 0);
        if (data == null)
        {
            data = new DBParametrData(PARAM_ID, 0);
            return;
        }
        string[] guids = (data.StringValue ?? string.Empty).Split(SEPARATOR);
        for (int i = 0; i < guids.Length && i < slots.Length; i++)
        {
            if (string.IsNullOrEmpty(guids[i]))
            {
                continue;
            }
            GameObject prefab = Singleton<UseableItemController>.Instance.GetItem(guids[i]);
            slots[i].SetItem(prefab != null ? prefab.GetComponent<AbstractItem>() : null);
        }
    }

    private void Save()
    {
        data.StringValue = string.Join(SEPARATOR.ToString(), slots.Select(slot => slot.item != null ? slot.item.ItemGUIDString : string.Empty).ToArray());
        Singleton<DBController>.Instance.AddObject(data, false);
    }

    public int OpenedSlotsCount
    {
        get
        {
            int bonus = Singleton<DogWearParamsController>.Instance != null ? Singleton<DogWearParamsController>.Instance.Bag : 0;
            return Mathf.Min(slots.Length, defaultSlotsCount + bonus);
        }
    }

    public bool IsBlocked(int slotNumber)
    {
        return slotNumber >= OpenedSlotsCount;
    }

    public bool IsHaveEmptySlotInInventory()
    {
        return FindEmptySlot() >= 0;
    }

    private int FindEmptySlot()
    {
        for (int i = 0; i < OpenedSlotsCount; i++)
        {
            if (slots[i].item == null)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Puts the item into slot (-1: the first empty open one); throws NotEnoughEmptySlotsException
    /// when there is none, so the caller drops the item by the dog.
    /// </summary>
    public void SetItemToSlot(AbstractItem item, bool withSound, int slot)
    {
        if (slot < 0)
        {
            slot = FindEmptySlot();
        }
        if (slot < 0 || IsBlocked(slot) || slots[slot].item != null)
        {
            throw new NotEnoughEmptySlotsException();
        }
        slots[slot].SetItem(item);
        if (withSound)
        {
            SoundsController.instance.PlaySoundUI(AudioTypes.OBJECT_PLACE_BAG);
        }
        Save();
    }

    public void RemoveFromSlot(int slot)
    {
        slots[slot].SetItem(null);
        Save();
    }

    /// <summary>
    /// Real-money items go through billing (DonatPopup.FinishBuy finishes them); crystal and gold
    /// items are paid from their balance (gold: parameter 200, as MoneyController keeps it) and
    /// bought at once; short of it, the crystal shop opens.
    /// </summary>
    public void BuyItem(AbstractItem item, bool withSound)
    {
        BuyAbleItem price = item.GetBuyAbleParams();
        if (price == null || price.GetCurrencyType() == BuyAbleItem.CurrencyType.Real)
        {
            BillingController.instance.BuyItem(item.storeID);
            return;
        }
        bool gold = price.GetCurrencyType() == BuyAbleItem.CurrencyType.Gold;
        DBParametrData goldData = Singleton<DBController>.Instance.GetParamData(200, 0);
        int balance = gold ? (goldData != null ? goldData.IntValue : 0) : Singleton<CrystalController>.Instance.Crystals;
        if (balance < price.GetPrice())
        {
            Singleton<DonatPopup>.Instance.ShowAsCrystal();
            return;
        }
        if (gold)
        {
            Singleton<MoneyController>.Instance.AddMoney(-price.GetPrice());
        }
        else
        {
            Singleton<CrystalController>.Instance.AddCrystals(-price.GetPrice());
        }
        if (item is IBuyAble)
        {
            ((IBuyAble)item).OnBuy(withSound);
        }
        else
        {
            item.OnBuy(withSound);
        }
    }

    public AbstractItem[] GetDonatItems()
    {
        return donatItems;
    }

    public AbstractItem GetRandomItem()
    {
        return randomItems[Random.Range(0, randomItems.Length)];
    }
}
