/// <summary>
/// Kinds of useable items that are placed on the map and saved per level (DBDataUseableItem.Type).
/// </summary>
public enum UseableItemsTypes
{
    BEACON,
    LIGHTER,
    POINTER,
    TNT
}
