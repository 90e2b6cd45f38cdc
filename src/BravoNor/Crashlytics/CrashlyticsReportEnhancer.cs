using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Crashlytics
{
	/// <summary>
	/// Adds keys, the user and log lines to the crash reports. No crash reporting service is reached
	/// from here: the keys and user are kept for the next report and each line goes to the log.
	/// </summary>
	public class CrashlyticsReportEnhancer : CrashReportEnhancer
	{
		private readonly Dictionary<string, string> Keys = new Dictionary<string, string>();

		private string UserIdentifier;

		public void SetKeyValue(string key, string value)
		{
			Keys[key] = value;
		}

		public void SetUserIdentifier(string identifier)
		{
			UserIdentifier = identifier;
		}

		public void Log(string format, params object[] args)
		{
			Debug.Log("[Crashlytics] " + string.Format(format, args));
		}
	}
}
