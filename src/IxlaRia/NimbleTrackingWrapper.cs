/*
 * Sends tracking events through a tracking bridge component fetched at construction.
 * LogCustomEvent writes the event type and name into the given dictionary and logs it under a
 * fixed custom event type. BuildNimbleParameterData turns an ordered string array into numbered
 * key pairs.
 */
using System.Collections.Generic;

namespace IxlaRia
{
	public class NimbleTrackingWrapper : NimbleTracking
	{
		private readonly NimbleBridge_Tracking NimbleBridgeTracking;

		public NimbleTrackingWrapper()
		{
			NimbleBridgeTracking = NimbleBridge_Tracking.GetComponent();
		}

		public void LogEvent(string type, Dictionary<string, string> parameters)
		{
			NimbleBridgeTracking.LogEvent(type, parameters);
		}

		public void LogCustomEvent(string type, string eventName, Dictionary<string, string> parameters)
		{
			// These writes change the caller's own dictionary, adding the two keys or overwriting
			// them if present.
			parameters["eventType"] = type;
			parameters["eventName"] = eventName;

			NimbleBridgeTracking.LogEvent("SYNERGYTRACKING::CUSTOM", parameters);
		}

		public Dictionary<string, string> BuildNimbleParameterData(string[] orderedParameters)
		{
			var nimbleParameters = new Dictionary<string, string>();
			const int NO_SCHEMA_AUTO_DETECT = 15;

			for (var i = 0; i < orderedParameters.Length; i++)
			{
				// Numbering starts at 01 with two digits. Three values give keyType01 to
				// keyType03, each set to 15, plus keyValue01 to keyValue03. A null value is stored
				// as an empty string.
				var keyTypeKey = $"keyType{i+1:D2}";
				var keyValueKey = $"keyValue{i+1:D2}";

				nimbleParameters.Add(keyTypeKey, NO_SCHEMA_AUTO_DETECT.ToString());
				nimbleParameters.Add(keyValueKey, orderedParameters[i] ?? string.Empty);
			}

			return nimbleParameters;
		}
	}
}
