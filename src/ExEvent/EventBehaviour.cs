/*
 * Lets a component subscribe its methods to events by attribute. On Awake, every method of the
 * runtime type, public or not and instance or static, is scanned for ExEventHandler attributes,
 * and each attribute registers that method with EventDispatcher for the named event type.
 * OnDestroy runs the same scan to unregister. Subclasses that override Awake or OnDestroy must
 * call the base method to keep this pairing.
 */
using UnityEngine;
using System;
using System.Reflection;

namespace ExEvent
{
    public class EventBehaviour : MonoBehaviour
    {
        #region Flags
        /// <summary>
        /// FlattenHierarchy also brings in public and protected static methods declared on base
        /// classes.
        /// </summary>
        private BindingFlags m_bingingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy;
        #endregion

        protected void Unsubscribe(MethodInfo method, ExEventHandler[] attrs)
        {
            // Skips unregistering when the dispatcher is already destroyed, so teardown does not
            // touch a missing instance.
            if (EventDispatcher.IsDestroyed)
            {
                return;
            }

            for (int i = 0; i < attrs.Length; i++)
                EventDispatcher.Instance.UnregisterMessageHandler(attrs[i].Event, this, method);
        }

        protected void Unsubscribe(MethodInfo mi)
        {
            // Reads the attributes itself and, unlike the other overload, does not check
            // IsDestroyed first.
            ExEventHandler[] attrs = (ExEventHandler[])mi.GetCustomAttributes(typeof(ExEventHandler), true);

            for (int i = 0; i < attrs.Length; i++)
                EventDispatcher.Instance.UnregisterMessageHandler(attrs[i].Event, this, mi);
        }


        // Internal use only, do not call
        protected virtual void Awake()
        {
            MethodInfo[] methods = this.GetType().GetMethods(m_bingingFlags);

            foreach (MethodInfo method in methods)
            {
                ExEventHandler[] attrs = (ExEventHandler[])method.GetCustomAttributes(typeof(ExEventHandler), true);

                if (attrs.Length == 0)
                {
                    continue;
                }

                for (int i = 0; i < attrs.Length; i++)
                {
                    // OnlyIfEnabled from the attribute is passed on to the dispatcher with each
                    // registration.
                    EventDispatcher.Instance.RegisterMessageHandler(attrs[i].Event, attrs[i].OnlyIfEnabled, this, method);
                }
            }
        }

        // Internal use only, do not call
        protected virtual void OnDestroy()
        {
            MethodInfo[] methods = this.GetType().GetMethods(m_bingingFlags);

            foreach (MethodInfo method in methods)
            {
                ExEventHandler[] attrs = (ExEventHandler[])method.GetCustomAttributes(typeof(ExEventHandler), true);

                if (attrs.Length == 0)
                {
                    continue;
                }

                for (int i = 0; i < attrs.Length; i++)
                {
                    Unsubscribe(method, attrs);
                }
            }
        }
    }

    /// <summary>
    /// AllowMultiple lets one method handle several event types, with one attribute per type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ExEventHandler : Attribute
    {
        private Type _event;
        private bool _onlyIfEnabled;

        public ExEventHandler(Type Event)
        {
            this._event = Event;
        }

        public Type Event
        {
            get
            {
                return this._event;
            }
            set
            {
                this._event = value;
            }
        }

        /// <summary>
        /// Not set by the constructor, so it is false unless given as a named argument, for example
        /// [ExEventHandler(typeof(X), OnlyIfEnabled = true)].
        /// </summary>
        public bool OnlyIfEnabled
        {
            get
            {
                return this._onlyIfEnabled;
            }
            set
            {
                this._onlyIfEnabled = value;
            }
        }
    }
}
