/*
 * Subscribes, unsubscribes, and raises actions keyed by a string event name.
 */
using System;

namespace BravoNor.Multiplayer.Networking
{
	public interface EventNotifier
	{
		void SubscribeForEvent(string connectionEvent, Action action);
		void UnsubscribeFromEvent(string connectionEvent, Action action);
		void NotifyOfEvent(string eventKey);
	}
}
