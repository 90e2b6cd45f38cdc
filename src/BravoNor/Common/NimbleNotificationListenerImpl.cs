/*
 * Spreads notification center events to per-name listener lists on the main thread. A single
 * bridge listener, created on first use, is registered with the center the first time a name is
 * seen, and its worker-thread callback hands each event to the main thread. There the listeners
 * for that name are called in registration order.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Utilities;

namespace BravoNor.Common
{
    public class NimbleNotificationListenerImpl : NimbleNotificationListener
    {
        private NimbleBridge_NotificationListener NimbleBridgeNotificationListenerField;
        /// <summary>
        /// Entries are added per event name and never removed, so an emptied list stays and the
        /// center registration stays with it.
        /// </summary>
        private readonly Dictionary<string, List<Action<Dictionary<string, Object>>>> Listeners = new Dictionary<string, List<Action<Dictionary<string, Object>>>>();

        [Inject]
        public IActionRouter MainThreadActionRouter { private get; set; }

        private NimbleBridge_NotificationListener NimbleBridgeNotificationListener
        {
            get
            {
                if (NimbleBridgeNotificationListenerField == null)
                {
                    // Created only once, so every event name shares this one bridge listener.
                    NimbleBridgeNotificationListenerField = new NimbleBridge_NotificationListener(new NotificationCallback(WorkerThreadCallback));
                }
                return NimbleBridgeNotificationListenerField;
            }
        }

        public void RegisterListener(string eventName, Action<Dictionary<string, Object>> onEventAction)
        {
            var listenerList = GetListenerListForevent(eventName);
            listenerList.Add(onEventAction);
        }

        public void UnregisterListener(string eventName, Action<Dictionary<string, Object>> onEventAction)
        {
            // Unregistering a name never registered first creates its list and registers it with
            // the center.
            var listenerList = GetListenerListForevent(eventName);
            listenerList.Remove(onEventAction);
        }

        private List<Action<Dictionary<string, Object>>> GetListenerListForevent(string eventName)
        {
            if (!Listeners.ContainsKey(eventName))
            {
                Listeners.Add(eventName, new List<Action<Dictionary<string, Object>>>());
                // Runs only on a name's first lookup, so each name is registered with the center
                // once.
                NimbleBridge_NotificationCenter.RegisterListener(eventName, NimbleBridgeNotificationListener);
            }

            return Listeners[eventName];
        }

        private void WorkerThreadCallback(string name, Dictionary<string, Object> userData,
            NimbleBridge_NotificationListener nimbleListener)
        {
            // Listeners are never called on the worker thread; each event becomes one main-thread
            // action.
            this.MainThreadActionRouter.RouteActionToMainThread(() => MainThreadCallback(name, userData));
        }

        private void MainThreadCallback(string name, Dictionary<string, Object> userData)
        {
            List<Action<Dictionary<string, Object>>> listeners = GetListenerListForevent(name);
            // A listener may register or unregister during this loop, so a snapshot of the list
            // is enumerated.
            foreach (var listener in listeners.ToArray())
            {
                listener.Invoke(userData);
            }
        }
    }
}
