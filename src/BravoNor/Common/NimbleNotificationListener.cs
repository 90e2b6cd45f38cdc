/*
 * Adds and removes callbacks per event name; each callback receives a string-keyed dictionary
 * payload.
 */
using System.Collections.Generic;
using System;

namespace BravoNor.Common
{
	public interface NimbleNotificationListener
	{
		void RegisterListener(string eventName, Action<Dictionary<string, object>> onEventAction);
		void UnregisterListener(string eventName, Action<Dictionary<string, object>> onEventAction);
	}
}
