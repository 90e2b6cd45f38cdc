/*
 * Filters log messages by per-channel severity thresholds and forwards the ones that pass to the
 * injected Logger. Thresholds live in LoggerLevelMap, and channels missing from it fall back to
 * DefaultLevel. InitializeLevelMap runs after injection: it first puts Error into the map for
 * channels with no saved level, then overwrites entries from saved player prefs. Calls to
 * SetThreshold with saveValue true persist the level under a prefixed key, so choices survive
 * restarts until ClearSavedLogLevels removes them.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Common
{
	public sealed class UnityChannelLogger : ChannelLogger, LogLevelChanger, ChannelListener
	{
		private const string BASE_LOGCHANNEL_LEVEL_KEY = "LogChannelLevel";
		private const ChannelLoggerLevel DEFAULT_LEVEL = ChannelLoggerLevel.Error;

		private readonly Dictionary<string, ChannelLoggerLevel> LoggerLevelMap = new Dictionary<string, ChannelLoggerLevel>();
		/// <summary>
		/// Starts at Debug but is replaced with Error by LoadDefaults during InitializeLevelMap, so
		/// Debug only applies if logging happens before injection finishes.
		/// </summary>
		private ChannelLoggerLevel DefaultLevel = ChannelLoggerLevel.Debug;

		public UnityChannelLogger ()
		{
		}

		[Inject]
		public Logger Logger { private get; set; }

		[Inject]
		public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }

		[PostConstruct]
		public void InitializeLevelMap()
		{
			LoadDefaults();
			LoadLogLevelMap();
		}

		private void LoadDefaults()
		{
			SetDefaultThreshold(DEFAULT_LEVEL);
			foreach (var channelName in LogChannels.GetAllChannelNames())
			{
				if (HasSavedChannelLogValue(channelName) == false)
				{
					SetChannelLogLevelToDefault(channelName);
				}
			}
		}

		private void SetChannelLogLevelToDefault(string channelName)
		{
			SetThreshold(channelName, DEFAULT_LEVEL, false);
		}

		private bool HasSavedChannelLogValue(string channelName)
		{
			// Uses -1 as the missing marker, so a saved level is any stored integer of zero or
			// more.
			var storedValue = PlayerPrefsProvider.GetInt(GetPlayerPrefsKey(channelName), -1);
			return storedValue >= 0;
		}

		private void LoadLogLevelMap()
		{
			foreach (var channelName in LogChannels.GetAllChannelNames())
			{
				LoadChannelLogLevel(channelName);
			}
        }

		private void LoadChannelLogLevel(string channelName)
		{
			int storedValue = PlayerPrefsProvider.GetInt(GetPlayerPrefsKey(channelName), -1);
			if (storedValue >= 0)
			{
				LoggerLevelMap[channelName] = (ChannelLoggerLevel) storedValue;
			}
		}

		protected override void Log(string channelName, ChannelLoggerLevel level, string message)
		{
			Notify(channelName, level, message);
		}

		protected override void Log(string channelName, ChannelLoggerLevel level, MessageCreator messageCreator)
		{
			Notify(channelName, level, messageCreator);
		}

		private bool CanDisplayMessageForLevel(string channelName, ChannelLoggerLevel level)
		{
			var levelToCompareAgainst = GetThreshold(channelName);
			// Levels are compared by enum value: a message passes when its value is at least the
			// channel's threshold.
			return level >= levelToCompareAgainst;
		}

		public void SetThreshold(string channelName, ChannelLoggerLevel minLevelToLog, bool saveValue)
		{
			LoggerLevelMap[channelName] = minLevelToLog;
			
			if (saveValue)
			{
				SaveChannelLevelLog(channelName);
			}
		}
        
		private void SaveChannelLevelLog(string channelName)
		{
			PlayerPrefsProvider.SetInt(GetPlayerPrefsKey(channelName), (int)LoggerLevelMap[channelName]);
		}
        
		public void SetDefaultThreshold(ChannelLoggerLevel minLevelToLog) {
			DefaultLevel = minLevelToLog;
		}
        
		public ChannelLoggerLevel GetThreshold(string channelName) {
			return LoggerLevelMap.ContainsKey(channelName) ? LoggerLevelMap[channelName] : DefaultLevel;
		}


		private string FormatLogString(string channelName, string message)
		{
			// An empty channel name gets no prefix; channel "NET" with message "x" becomes "[NET]
			// x".
			return (channelName == string.Empty ? string.Empty : "[" + channelName + "] ") + message;
		}

		public void ClearSavedLogLevels()
		{
			foreach (var channelName in LogChannels.GetAllChannelNames())
			{
				PlayerPrefsProvider.DeleteKey(GetPlayerPrefsKey(channelName));
			}

			// After the keys are deleted, LoadDefaults finds no saved values and resets every
			// known channel to Error in memory. Entries for channels outside LogChannels are left
			// as they were.
			LoadDefaults();
		}

		public Dictionary<string, ChannelLoggerLevel> GetSavedLogLevels()
		{
			var levels = new Dictionary<string, ChannelLoggerLevel>();
			foreach (var channelName in LogChannels.GetAllChannelNames())
			{
				var playerPrefsKey = GetPlayerPrefsKey(channelName);
				if (PlayerPrefsProvider.HasKey(playerPrefsKey)) {
					var preferenceValue = PlayerPrefsProvider.GetInt(playerPrefsKey);
					// Only channels with a stored key appear in the result, so channels running on
					// the in-memory default are left out.
					levels.Add(channelName, (ChannelLoggerLevel)preferenceValue);
				}
			}
			return levels;
		}

		public void SetAndSaveLogLevels(Dictionary<string, ChannelLoggerLevel> channelToLogLevelMap)
		{
			foreach (var channelName in channelToLogLevelMap.Keys)
			{
				// Each entry is both applied and saved, so it persists across restarts.
				SetThreshold(channelName, channelToLogLevelMap[channelName], true);
			}
		}
		
		private string GetPlayerPrefsKey (string channelName)
		{
			// Channel "NET" is stored under "LogChannelLevelNET".
			return BASE_LOGCHANNEL_LEVEL_KEY + channelName;
		}

		[Profiled]
		public void Notify(string channelName, ChannelLoggerLevel level, string message)
		{
			if (!CanDisplayMessageForLevel(channelName, level))
			{
				return;
			}

			string formattedMessage = FormatLogString(channelName, message);

			// Warning and Error go to their matching Logger calls; every other level goes through
			// plain Log.
			switch (level)
			{
				case ChannelLoggerLevel.Warning:
					Logger.LogWarning(formattedMessage);
					break;
				case ChannelLoggerLevel.Error:
					Logger.LogError(formattedMessage);
					break;
				default:
					Logger.Log(formattedMessage);
					break;
			}
		}
		
		public void Notify(string channelName, ChannelLoggerLevel level, MessageCreator messageCreator)
		{
			// The threshold is checked before invoking messageCreator, so a filtered message is
			// never built. The string overload checks it again, which gives the same result.
			if (!CanDisplayMessageForLevel(channelName, level))
			{
				return;
			}
			Notify(channelName, level, messageCreator.Invoke());
		}
	}
}
