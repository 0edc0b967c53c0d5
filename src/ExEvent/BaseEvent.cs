namespace ExEvent
{
    /// <summary>
    /// Base of every event class; InternalCall hands the event to each handler registered for its
    /// type.
    /// </summary>
    public abstract class BaseEvent
    {
        protected static void InternalCall(BaseEvent e)
        {
            EventDispatcher.Instance.Raise(e);
        }
    }
}
