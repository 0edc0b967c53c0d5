/*
 * Declares a parameterless BuyFullGame event whose Call raises a new instance through
 * InternalCall.
 */
using ExEvent;

public class BillingEvents
{
    public sealed class BuyFullGame : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new BuyFullGame());
        }
    }
}
