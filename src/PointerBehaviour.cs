using UnityEngine;

/// <summary>
/// A pointer sign: from the bag it is placed where the dog stands, with a button that returns it to
/// the bag; its place is saved per level.
/// </summary>
public class PointerBehaviour : AbstractItem, IBuyAble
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
        Singleton<UseableItemController>.Instance.CreatePointer(gameObject, DogBehaviour.DOG_POS_IN_CURRENT_FRAME, null);
        return true;
    }

    public void Save()
    {
        data.PositionX = transform.position.x;
        data.PositionY = transform.position.y;
        Singleton<DBController>.Instance.AddObject(data, false);
    }
}
