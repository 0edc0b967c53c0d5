using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One bag slot: its item (null when empty), its number and its icon; a tap goes to
/// ItemPanelController.OnClickToSlot.
/// </summary>
public class InventoryElement : MonoBehaviour, IPointerClickHandler
{
    public AbstractItem item;
    public int slotNumber;
    public Image icon;
    public GameObject lockIcon;

    public void SetItem(AbstractItem value)
    {
        item = value;
        Refresh();
    }

    public void Refresh()
    {
        icon.enabled = item != null;
        if (item != null)
        {
            icon.sprite = item.GetIcon();
        }
        lockIcon.SetActive(Singleton<InventoryItemsController>.Instance.IsBlocked(slotNumber));
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ItemPanelController.OnClickToSlot.Invoke(this);
    }
}
