using ExEvent;

/// <summary>
/// Shortcuts to the game's global services.
/// </summary>
public static class Global
{
    public static EventDispatcher GetExEvents()
    {
        return EventDispatcher.Instance;
    }
}
