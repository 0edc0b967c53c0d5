/// <summary>
/// Kinds of box whose contents UseableItemController.GetItemsForBoxSpawn rolls.
/// </summary>
public enum BoxTypes
{
    SIMPLE,
    EXPENSIVE,
    RARE,
    TASK_DYNAMIT,
    TASK_EAT
}
