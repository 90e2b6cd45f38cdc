/*
 * Keeps a list of callbacks for each event name and runs them in subscription order when that name
 * is notified. An action subscribed twice is stored twice and runs twice. Remove takes out only
 * its first match.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    public class EventNotifierImpl : EventNotifier
    {
        private readonly Dictionary<string, List<Action>> ConnectionEventSubscribers = new Dictionary<string, List<Action>>();

        public void SubscribeForEvent(string connectionEvent, Action action)
        {
            // Null or empty event names and null actions are ignored without error.
            if (string.IsNullOrEmpty(connectionEvent) || action == null) return;

            if (ConnectionEventSubscribers.ContainsKey(connectionEvent))
            {
                ConnectionEventSubscribers[connectionEvent].Add(action);
            }
            else
            {
                ConnectionEventSubscribers.Add(connectionEvent, new List<Action> { action });
            }
        }

        public void UnsubscribeFromEvent(string connectionEvent, Action action)
        {
            if (ConnectionEventSubscribers.ContainsKey(connectionEvent))
            {
                ConnectionEventSubscribers[connectionEvent].Remove(action);
            }
        }

        public void NotifyOfEvent(string key)
        {
            if (ConnectionEventSubscribers.ContainsKey(key))
            {
                // The list is copied first, so a callback that subscribes or unsubscribes during
                // notification does not break the loop. Such changes apply from the next
                // notification.
                foreach (var action in ConnectionEventSubscribers[key].ToArray())
                {
                    action();
                }
            }
        }
    }
}
