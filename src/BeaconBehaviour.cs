using UnityEngine;

/// <summary>
/// A radio beacon: from the bag it is placed where the dog stands, with a button that returns it to
/// the bag; its place is saved per level.
/// </summary>
public class BeaconBehaviour : AbstractItem, IBuyAble
{
    public Sprite icon;

    [HideInInspector]
    public ReturnToBagButtonBehaviour button;

    public override Sprite GetIcon()
    {
        return icon;
    }

    public override bool ClickFromPanel()
    {
        return Singleton<UseableItemController>.Instance.CreateBeacon(gameObject, DogBehaviour.DOG_POS_IN_CURRENT_FRAME, null) != null;
    }

    public void Save()
    {
        data.PositionX = transform.position.x;
        data.PositionY = transform.position.y;
        Singleton<DBController>.Instance.AddObject(data, false);
    }
}
