using System;

/// <summary>
/// Thrown by InventoryItemsController.SetItemToSlot when the bag has no free open slot.
/// </summary>
public class NotEnoughEmptySlotsException : Exception
{
    public NotEnoughEmptySlotsException() : base("Not enough empty slots in the bag")
    {
    }
}
