using Assets.Scripts.DB;

/// <summary>
/// A useable item placed on a location: its prefab guid, type, position and state.
/// </summary>
public class DBDataUseableItem : DBData
{
    public string Guid;
    public UseableItemsTypes Type;
    public float PositionX;
    public float PositionY;
    public int IntValue;
    public bool BoolValue;

    public DBDataUseableItem()
    {
    }

    public DBDataUseableItem(int level)
    {
        this.level = level;
    }
}
