/*
 * Declares dog-related events, each raised through InternalCall: buff state changes that carry the
 * buff type with either a flag or an old and a new value, plus parameterless death, revive, failed
 * stone dig and sleep signals.
 */
using ExEvent;

public class DogEvents
{
    /// <summary>
    /// Carries a buff type and a bool value; Call builds the event and dispatches it at once.
    /// </summary>
    public sealed class OnChageTempBuffState : BaseEvent
    {
        public BuffType type;
        public bool value;

        public OnChageTempBuffState(BuffType type, bool value)
        {
            this.type = type;
            this.value = value;
        }

        public static void Call(BuffType type, bool value)
        {
            InternalCall(new OnChageTempBuffState(type, value));
        }
    }


    /// <summary>
    /// Carries both the previous and the new integer value, so handlers can see the size and
    /// direction of a change, for example from 2 to 3.
    /// </summary>
    public sealed class OnChageWearBuffState : BaseEvent
    {
        public BuffType type;
        public int oldValue, newValue;

        public OnChageWearBuffState(BuffType type, int oldValue, int newValue)
        {
            this.type = type;
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        public static void Call(BuffType type, int oldValue, int newValue)
        {
            InternalCall(new OnChageWearBuffState(type, oldValue, newValue));
        }
    }

    public sealed class OnDeath : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new OnDeath());
        }
    }
    public sealed class OnRevive : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new OnRevive());
        }
    }

    public sealed class OnFailDigStone : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new OnFailDigStone());
        }
    }

    public sealed class OnSleep : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new OnSleep());
        }
    }
}
