using ExEvent;

/// <summary>
/// Events of the game's loading: the database, the dogs, the location and its end.
/// </summary>
public class ApplicationEvents
{
    public enum FinishFailReasons
    {
        AssetBundleLoadFail
    }

    public sealed class OnFinishInitDB : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new OnFinishInitDB());
        }
    }

    public sealed class OnFinishInitDogs : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new OnFinishInitDogs());
        }
    }

    public sealed class OnFinishTrialDogInit : BaseEvent
    {
    }

    /// <summary>
    /// The location's prefab and the Main scene are in place; views may build for it.
    /// </summary>
    public sealed class InitByLocation : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new InitByLocation());
        }
    }

    /// <summary>
    /// The location is built: saved state may be loaded into it.
    /// </summary>
    public sealed class OnLoad : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new OnLoad());
        }
    }

    public sealed class OnFinishLoad : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new OnFinishLoad());
        }
    }

    public sealed class OnFinishFail : BaseEvent
    {
        public FinishFailReasons reason { get; private set; }

        public OnFinishFail(FinishFailReasons reason)
        {
            this.reason = reason;
        }

        public static void Call(FinishFailReasons reason)
        {
            InternalCall(new OnFinishFail(reason));
        }
    }
}
