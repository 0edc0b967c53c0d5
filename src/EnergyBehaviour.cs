using UnityEngine;

/// <summary>
/// Food that gives the dog energy: from the bag it brings its boost (the food the dog eats); it can
/// be used while the dog sleeps (AbstractItem.CanClick).
/// </summary>
public class EnergyBehaviour : AbstractItem, IBuyAble
{
    public Sprite icon;

    public GameObject boostPrefab;

    public override Sprite GetIcon()
    {
        return icon;
    }

    public override bool ClickFromPanel()
    {
        return Singleton<UseableItemController>.Instance.CreateBoost(boostPrefab) != null;
    }
}
