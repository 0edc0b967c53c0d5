/*
 * Declares an OnWindowShow event carrying a window GameObject, raised through InternalCall by its
 * static Call.
 */
using ExEvent;
using UnityEngine;

public class LoaderEvents
{
    public sealed class OnWindowShow : BaseEvent
    {
        public GameObject type { get; private set; }

        public OnWindowShow(GameObject type)
        {
            this.type = type;
        }

        public static void Call(GameObject window)
        {
            InternalCall(new OnWindowShow(window));
        }
    }
}
