/// <summary>
/// Tutorial stage types: a TutorialSceneTrigger of the type starts its stage; the map screen shows
/// per type.
/// </summary>
public enum TutorialSceneTypes
{
    NONE,
    FIRST_ITEM_MAN_DIALOG,
    SECOND_ITEM_MAN_DIALOG,
    ONLY_SHOW_PORTAL,
    GIVE_PART_PORTAL
}
