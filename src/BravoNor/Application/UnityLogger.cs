using UnityEngine;

namespace BravoNor.Application
{
	/// <summary>
	/// The core logger: messages go to the engine's log, and the platform SDK's log level is read
	/// and set here. GetInstance serves code that has no injection.
	/// </summary>
	public class UnityLogger : Logger, NimbleLogLevelChanger
	{
		private static UnityLogger Instance;

		public static UnityLogger GetInstance()
		{
			if (Instance == null)
			{
				Instance = new UnityLogger();
			}
			return Instance;
		}

		public void Log(object message)
		{
			Debug.Log(message);
		}

		public void LogError(object message)
		{
			Debug.LogError(message);
		}

		public void LogWarning(object message)
		{
			Debug.LogWarning(message);
		}

		public global::NimbleBridge_Log.NimbleBridge_Log_Level GetCurrentNimbleLevel()
		{
			return global::NimbleBridge_Log.Level;
		}

		public void SetNimbleLogLevel(global::NimbleBridge_Log.NimbleBridge_Log_Level level)
		{
			global::NimbleBridge_Log.Level = level;
		}
	}
}
