/*
 * Declares parameterless events for showing and hiding the bag panel, each raised through
 * InternalCall.
 */
using ExEvent;

public class NewBagEvents
{
    public sealed class OnShowBagPanel : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new OnShowBagPanel());
        }
    }

    public sealed class OnHidewBagPanel : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new OnHidewBagPanel());
        }
    }
}
