using UnityEngine;

/// <summary>
/// The pickup zone of a field item: the dog entering it picks the item up. A portal part goes to
/// the portal's bag; a useable item goes to the inventory while it has a free slot, else it stays.
/// </summary>
public class ItemPickupTrigger : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<PlayerController>() != null)
        {
            ForcePickup();
        }
    }

    public void ForcePickup()
    {
        ItemBehaviour item = GetComponentInParent<ItemBehaviour>();
        if (item is PortalPartItem)
        {
            Singleton<PortalController>.Instance.CollectPart(item);
            Singleton<PortalController>.Instance.EnableSticker();
        }
        else
        {
            GameObject prefab = Singleton<UseableItemController>.Instance.GetItem(item.ItemGUIDString);
            if (prefab != null)
            {
                if (!InventoryItemsController.Instance.IsHaveEmptySlotInInventory())
                    return;
                InventoryItemsController.Instance.SetItemToSlot(prefab.GetComponent<AbstractItem>(), true, -1);
            }
        }
        Destroy(item.gameObject);
    }
}
