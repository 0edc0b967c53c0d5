using UnityEngine;

/// <summary>
/// A wear for the dog: the Spine attachment it puts in its slot, the slots it clears, and the
/// stat bonuses it gives by game version.
/// </summary>
public class WearBehaviour : AbstractItem
{
    public Sprite icon;

    /// <summary>
    /// The skeleton slot the attachment goes into.
    /// </summary>
    public string RealSlot;

    /// <summary>
    /// The attachment's name in the dog's skeleton.
    /// </summary>
    public string attach;

    /// <summary>
    /// Slots emptied while this wear is on.
    /// </summary>
    public string[] disableIfUsing;

    public VersionDependensIntValue FoodModifyVersion = new VersionDependensIntValue();

    public VersionDependensIntValue BagModifyVersion = new VersionDependensIntValue();

    public VersionDependensIntValue EyeModifyVersion = new VersionDependensIntValue();

    public VersionDependensIntValue FearModifyVersion = new VersionDependensIntValue();

    public VersionDependensIntValue HPModifyVersion = new VersionDependensIntValue();

    public override Sprite GetIcon()
    {
        return icon;
    }

    public override bool ClickFromPanel()
    {
        return false;
    }
}
