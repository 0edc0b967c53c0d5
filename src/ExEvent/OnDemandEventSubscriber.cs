/*
 * Gives plain C# objects the same attribute-driven subscription as EventBehaviour, but only once a
 * subclass calls SubscribeToEvents. Unsubscribe and Dispose remove the registrations. A flag
 * guards them, so nothing is unregistered when the object was never subscribed or is already
 * unsubscribed.
 */
using System;
using System.Reflection;

namespace ExEvent
{
    public abstract class OnDemandEventSubscriber : IDisposable
    {
        #region Flags
        private BindingFlags                    m_bingingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy;
        #endregion

        private bool                            _subscribed;

        protected OnDemandEventSubscriber()
        {
        }

        protected void SubscribeToEvents()
        {
            // The flag is set before the scan, marking the object as subscribed for a later
            // Unsubscribe.
            _subscribed = true;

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
                    EventDispatcher.Instance.RegisterMessageHandler(attrs[i].Event, attrs[i].OnlyIfEnabled, this, method);
                }
            }
        }

        protected void Unsubscribe()
        {
            // This check comes before the flag is cleared, so when the dispatcher is gone the
            // object still counts as subscribed.
            if (EventDispatcher.IsDestroyed)
            {
                return;
            }

            if (!_subscribed)
                return;

            // Cleared before the scan, so a second Unsubscribe or Dispose returns early.
            _subscribed = false;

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
                    EventDispatcher.Instance.UnregisterMessageHandler(attrs[i].Event, this, method);
                }
            }
        }

        public virtual void Dispose()
        {
            Unsubscribe();
        }
    }
}
