/*
 * Calls handlers for raised events, looked up by the event's exact runtime type.
 * RegisterMessageHandler appends a target and method to that type's list, and
 * UnregisterMessageHandler removes every entry matching both. Raise calls the list in registration
 * order through reflection, so a handler method may take the event or no parameter. An event of a
 * subclass reaches only handlers registered for that subclass.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace ExEvent
{
    /// <summary>
    /// Keeps the handlers registered per event type and calls them when an event is raised. It lives
    /// on its own GameObject, made on first use and again after the loading screen destroys it.
    /// </summary>
    public class EventDispatcher : MonoBehaviour
    {
        private class Handler
        {
            public bool onlyIfEnabled;
            public object target;
            public MethodInfo method;
        }

        private static EventDispatcher instance;

        /// <summary>
        /// Registering the same target and method twice gives two entries, so it is called twice
        /// per raise, and one unregister removes both.
        /// </summary>
        private readonly Dictionary<Type, List<Handler>> handlers = new Dictionary<Type, List<Handler>>();

        public static bool IsDestroyed { get; private set; }

        public static EventDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("EventDispatcher").AddComponent<EventDispatcher>();
                    IsDestroyed = false;
                }
                return instance;
            }
        }

        public void RegisterMessageHandler(Type type, bool onlyIfEnabled, object target, MethodInfo method)
        {
            List<Handler> list;
            if (!handlers.TryGetValue(type, out list))
            {
                list = new List<Handler>();
                handlers[type] = list;
            }
            list.Add(new Handler { onlyIfEnabled = onlyIfEnabled, target = target, method = method });
        }

        public void UnregisterMessageHandler(Type type, object target, MethodInfo method)
        {
            List<Handler> list;
            if (handlers.TryGetValue(type, out list))
            {
                list.RemoveAll(h => h.target == target && h.method == method);
            }
        }

        public void Raise(BaseEvent e)
        {
            List<Handler> list;
            if (!handlers.TryGetValue(e.GetType(), out list))
            {
                return;
            }
            // Looping over a copy lets a handler register or unregister during a raise without
            // breaking the loop. Those changes apply from the next raise.
            foreach (Handler h in list.ToArray())
            {
                var behaviour = h.target as Behaviour;
                // Unity's equality reports a destroyed object as null, so handlers on destroyed
                // targets are skipped.
                if (h.target is UnityEngine.Object && (UnityEngine.Object)h.target == null)
                {
                    continue;
                }
                if (h.onlyIfEnabled && behaviour != null && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }
                // A static method gets a null target. A parameterless method gets no arguments,
                // and any other gets the event as its one argument.
                h.method.Invoke(h.method.IsStatic ? null : h.target, h.method.GetParameters().Length == 0 ? null : new object[] { e });
            }
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                IsDestroyed = true;
            }
        }
    }
}
