using UnityEngine;

/// <summary>
/// The button over a placed beacon or pointer: OnClick takes the item off the map and puts it back
/// into a free bag slot (nothing happens while the bag is full).
/// </summary>
public class ReturnToBagButtonBehaviour : MonoBehaviour
{
    public void OnClick()
    {
        if (!InventoryItemsController.Instance.IsHaveEmptySlotInInventory())
            return;

        AbstractItem item = GetComponentInParent<AbstractItem>();
        BeaconBehaviour beacon = item as BeaconBehaviour;
        if (beacon != null)
            Singleton<UseableItemController>.Instance.RemoveBeacon(beacon);
        else
            Singleton<UseableItemController>.Instance.RemovePointer((PointerBehaviour)item);

        AbstractItem bagItem = Singleton<UseableItemController>.Instance.GetItem(item.ItemGUIDString).GetComponent<AbstractItem>();
        InventoryItemsController.Instance.SetItemToSlot(bagItem, true, -1);
        Destroy(item.gameObject);
    }
}
