/// <summary>
/// State of the current location task: NONE when the location has no task left.
/// </summary>
public enum TaskLocationState
{
    NONE,
    STARTED,
    COMPLETED
}
