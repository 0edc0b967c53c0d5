/// <summary>
/// A wear's state for the player: not bought, bought, or worn by the dog.
/// </summary>
public enum WearState
{
    NotSold,
    Sold,
    Used
}
