/*
 * Declares an analytics event carrying a code and a Hashtable of parameters, and a parameterless
 * push-registration event; both are raised through InternalCall.
 */
using ExEvent;
using System.Collections;

public class SocialEvents
{
    public sealed class AnaliticsEvent : BaseEvent
    {
        public string code;
        public Hashtable param;

        public AnaliticsEvent(string code, Hashtable param)
        {
            this.code = code;
            // The Hashtable is stored by reference, so later changes by the caller show through to
            // handlers.
            this.param = param;
        }

        public static void Call(string code, Hashtable param)
        {
            InternalCall(new AnaliticsEvent(code, param));
        }
    }


    public sealed class RegisterPushes : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new RegisterPushes());
        }
    }
}
