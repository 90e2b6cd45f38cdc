/*
 * Telemetry contract: events carry a type and string parameters, custom events add a name, and
 * SetEnabled takes an on/off flag.
 */
using System.Collections.Generic;

namespace BravoNor.Application
{
	public interface NimbleTelemetry
	{
		void LogEvent(string type, Dictionary<string, string> parameters);
		void LogCustomEvent(string type, string eventName, Dictionary<string, string> parameters);
		void AddCustomSessionValue(string key, string value);
		void SetEnabled(bool enabled);
	}
}
