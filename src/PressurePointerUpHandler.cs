/*
 * When pressure touch is on, a drop on this inventory slot counts as a slot click if the slot
 * holds an item or is blocked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PressurePointerUpHandler : MonoBehaviour, IDropHandler
{


    private InventoryElement element;

    private void Start()
	{
		element = GetComponent<InventoryElement>();
	}

    public void OnDrop(PointerEventData eventData)
	{
		if (TouchBehaviour.PRESSURE_TOUCH)
		{
			if (element.item != null || Singleton<InventoryItemsController>.Instance.IsBlocked(element.slotNumber))
			{
				ItemPanelController.OnClickToSlot.Invoke(element);
			}
		}
	}
}
