// Stand-in for UnityEngine.Events.UnityEventBase: the listener list shared by UnityEvents.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
    }
}
