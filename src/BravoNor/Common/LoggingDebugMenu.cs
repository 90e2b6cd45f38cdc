/*
 * Builds the logging section of the debug menu. The scope command hands its entry set to the
 * builder, which adds entries under "Logging/" paths: a Nimble level picker, a threshold picker
 * for each log channel, an HTTP statistics dump, clearing saved levels, setting every channel's
 * level at once, history persistence and upload, and the Unity engine logging toggle. Level labels
 * are lambdas that read the current level each time they run, so they follow changes made after
 * the menu was built. Each label is rich text coloured by level, with the selected level
 * highlighted. The builder holds no state of its own; all of it lives in the injected services.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.Statistics;
using BravoNor.Engine;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Adds no entries itself and passes the set straight to the injected builder, so that builder
    /// must be injected before BuildEntries runs.
    /// </summary>
    public class LoggingDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject] public LoggingDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }

    public class LoggingDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject] public Application.NimbleLogLevelChanger NimbleLogLevelChanger { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }
        [Inject] public Application.LogHistoryController LogHistoryController { private get; set; }
        [Inject] public LogLevelChanger LogLevelChanger { private get; set; }
        /// <summary>
        /// Its Dispatch method is used directly as the Upload entry's action, so the entry sends
        /// the signal with no arguments.
        /// </summary>
        [Inject] public ShowUploadLogScreenSignal ShowUploadLogScreenSignal { private get; set; }

        /// <summary>
        /// The order of these calls sets the order of the menu entries.
        /// </summary>
        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            // The channel list is read once here, and each name gets its own subtree, so only
            // channels returned at build time get entries.
            AddNimbleEntries(entrySet);
            foreach (var channelName in GetAllChannelNames())
            {
                AddChannelNameEntries(channelName, entrySet);
            }

            AddBestHttpDumpStatsEntry(entrySet);
            AddClearSavedNamesEntry(entrySet);
            AddSetAllLoggerLevelEntries(entrySet);
            AddHistoryLoggingEntries(entrySet);
            AddEngineLoggingEntries(entrySet);
        }

        private void AddHistoryLoggingEntries(DebugMenuEntrySet entrySet)
        {
            // The persistence state is read once while building and only sets the toggle's
            // starting value.
            bool isLoggingOn = LogHistoryController.IsLogging();
            entrySet.AddToggleEntry($"Logging/ History/Log Persistence", isLoggingOn, ToggleLogPersistence);
            entrySet.AddActionEntry($"Logging/ History/Upload", ShowUploadLogScreenSignal.Dispatch);
        }

        private void ToggleLogPersistence(bool isEnabled)
        {
            // Start and Stop are called as the toggle changes, and this method keeps no state of
            // its own between calls.
            if (isEnabled)
            {
                LogHistoryController.Start();
            }
            else
            {
                LogHistoryController.Stop();
            }
        }

        private void AddBestHttpDumpStatsEntry(DebugMenuEntrySet entrySet)
        {
            // The generator is passed as a delegate rather than called here, so no statistics are
            // gathered while the menu is built.
            entrySet.AddDetailListEntry($"Logging/BestHttp/Dump Stats", GenerateBestHttpStatsStringList);
        }

        private static IList<string> GenerateBestHttpStatsStringList()
        {
            // All seven figures go into one multi-line string, so the list always has exactly one
            // item.
            GeneralStatistics httpStatistics = HTTPManager.GetGeneralStatistics(StatisticsQueryFlags.All);
            return new List<string>
            {
                $"HttpStats:\n ActiveConnections:{httpStatistics.ActiveConnections}\n CacheEntityCount:{httpStatistics.CacheEntityCount}\n CacheSize:{httpStatistics.CacheSize}\n Connections:{httpStatistics.Connections}\n FreeConnections:{httpStatistics.FreeConnections}\n RecycledConnections:{httpStatistics.RecycledConnections}\n RequestsInQueue:{httpStatistics.RequestsInQueue}"
            };
        }

        private void AddNimbleEntries(DebugMenuEntrySet entrySet)
        {
            // The label is rebuilt on every refresh so it shows the current Nimble level.
            InformationalEntryNode nimbleEntry = entrySet.AddInfoEntry("Logging/Nimble", () => $"Nimble\n{FormatNimbleLoggerLevelLabel(NimbleLogLevelChanger.GetCurrentNimbleLevel(), false)}");
            nimbleEntry.AlwaysRefreshLabel = true;

            // The counter prefix keeps the level entries in enum order, for example
            // "0LEVEL_VERBOSE", "1LEVEL_DEBUG".
            int logLevelCounter = 0;
            // Unlike the channel entries, the prefix here is the loop position and not the numeric
            // enum value. For example, enum values 0, 2 and 5 would still give prefixes 0, 1 and
            // 2.
            foreach (NimbleBridge_Log.NimbleBridge_Log_Level nimbleLevel in Enum.GetValues(typeof(NimbleBridge_Log.NimbleBridge_Log_Level)))
            {
                // The loop variable is copied into a local so each lambda captures its own level
                // rather than a shared one.
                NimbleBridge_Log.NimbleBridge_Log_Level thisLevel = nimbleLevel;
                string baseEntryName = $"Logging/Nimble/{logLevelCounter}{thisLevel}";

                // The first lambda builds the label, highlighted only when the current Nimble
                // level equals this entry's level. The second lambda is the action that runs when
                // the entry is chosen.
                entrySet.AddActionEntry(baseEntryName, () => FormatNimbleLoggerLevelLabel(thisLevel, NimbleLogLevelChanger.GetCurrentNimbleLevel() == thisLevel),
                    () => {
                        // The message is logged before the new level is set, on the METRICS
                        // channel and not on a Nimble channel.
                        ChannelLogger.LogDebug("METRICS", $"Setting Nimble log level to: {(int)thisLevel} : {thisLevel}");
                        NimbleLogLevelChanger.SetNimbleLogLevel(thisLevel);
                    });

                logLevelCounter++;
            }
        }

        /// <summary>
        /// The empty channel name is removed so no menu path ends in "Logging/".
        /// </summary>
        private IEnumerable<string> GetAllChannelNames()
        {
            List<string> channelNames = LogChannels.GetAllChannelNames();
            // List.Remove takes out only the first empty name and does nothing if there is none.
            channelNames.Remove(string.Empty);
            return channelNames;
        }

        private void AddChannelNameEntries(string channelName, DebugMenuEntrySet entrySet)
        {
            string baseEntryName = $"Logging/{channelName}";
            // The label has two lines: the channel name, then its current threshold read again on
            // each refresh.
            InformationalEntryNode loggingChannelNode = entrySet.AddInfoEntry(baseEntryName, () => $"{channelName}\n{FormatChannelLoggerLevelLabel(LogLevelChanger.GetThreshold(channelName), false)}");
            loggingChannelNode.AlwaysRefreshLabel = true;

            // Each ChannelLoggerLevel value gets one entry under this channel, in Enum.GetValues
            // order.
            foreach (ChannelLoggerLevel channelLogLevel in Enum.GetValues(typeof(ChannelLoggerLevel)))
            {
                AddEntriesForLogLevel(channelName, entrySet, channelLogLevel, baseEntryName);
            }
        }

        private void AddEntriesForLogLevel(string channelName, DebugMenuEntrySet entrySet, ChannelLoggerLevel channelLogLevel, string baseEntryName)
        {
            // The numeric prefix from the enum value orders the entries. The label marks the entry
            // matching the channel's current threshold.
            var actionNotifierNode = entrySet.AddActionEntry($"{baseEntryName}/{(int)channelLogLevel}{channelLogLevel}", () => FormatChannelLoggerLevelLabel(channelLogLevel, channelLogLevel == LogLevelChanger.GetThreshold(channelName)),
                () => {
                    // The third argument is passed as true each time a level is set from the menu.
                    LogLevelChanger.SetThreshold(channelName, channelLogLevel, true);
                    // Unlike the Nimble action, this message is written after the threshold
                    // changes, and it is logged on the channel being changed.
                    ChannelLogger.LogDebug(channelName, $"Setting {channelName} log level to {(int)channelLogLevel} : {channelLogLevel}");
                });
            actionNotifierNode.AlwaysRefreshLabel = true;
        }

        private void AddClearSavedNamesEntry(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry("Logging/ Clear Saved Log Levels", () => LogLevelChanger.ClearSavedLogLevels());
        }

        private void AddSetAllLoggerLevelEntries(DebugMenuEntrySet entrySet)
        {
            // The path uses only the level name with no numeric prefix, so the order of these
            // entries is not forced by their names as it is for the per-channel entries.
            foreach (ChannelLoggerLevel loggerLevel in (ChannelLoggerLevel[])Enum.GetValues(typeof(ChannelLoggerLevel)))
            {
                AddSetAllLoggerLevelsEntry(entrySet, loggerLevel);
            }
        }

        private void AddSetAllLoggerLevelsEntry(DebugMenuEntrySet entrySet, ChannelLoggerLevel loggerLevel)
        {
            // The channel list is read again when the action runs, not when the menu is built.
            entrySet.AddActionEntry($"Logging/ Set All Channel Levels To/{loggerLevel}", () =>
            {
                foreach (var channelName in GetAllChannelNames())
                {
                    // Each channel gets the same call, true flag included, as choosing the level
                    // on that channel's own entry.
                    LogLevelChanger.SetThreshold(channelName, loggerLevel, true);
                }
            });
        }

        /// <summary>
        /// The selected level is shown upper case and wrapped in arrows, for example "&gt;&gt;&gt;
        /// LEVEL_WARN &lt;&lt;&lt;". Every other level is shown lower case.
        /// </summary>
        private string FormatLogLevelLabel(string logLevel, bool isSelected)
        {
            return isSelected ? $">>> {logLevel.ToUpper()} <<<" : $"{logLevel.ToLower()}";
        }

        private string FormatNimbleLoggerLevelLabel(NimbleBridge_Log.NimbleBridge_Log_Level logLevel, bool isSelected)
        {
            // The hex string goes into a Unity rich text colour tag wrapped around the formatted
            // label, so the label shows in the level's colour.
            string hexColorString = ColorUtils.ColorToHex(GetNimbleChannelLoggerLevelColor(logLevel));
            return $"<color={hexColorString}>{FormatLogLevelLabel(logLevel.ToString(), isSelected)}</color>";
        }

        /// <summary>
        /// Debug and info share green. Any level not listed here is shown grey.
        /// </summary>
        private UnityEngine.Color GetNimbleChannelLoggerLevelColor(NimbleBridge_Log.NimbleBridge_Log_Level loggerLevel)
        {
            switch (loggerLevel)
            {
                case NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_VERBOSE: return UguiDebugMenuStyle.ColorBlue;
                case NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_DEBUG: return UguiDebugMenuStyle.ColorGreen;
                case NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_INFO: return UguiDebugMenuStyle.ColorGreen;
                case NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_WARN: return UguiDebugMenuStyle.ColorYellow;
                case NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_ERROR: return UguiDebugMenuStyle.ColorRed;
                case NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_FATAL: return UguiDebugMenuStyle.ColorOrange;
                default: return UguiDebugMenuStyle.ColorGrey;
            }
        }

        private string FormatChannelLoggerLevelLabel(ChannelLoggerLevel logLevel, bool isSelected)
        {
            string hexColorString = ColorUtils.ColorToHex(GetChannelLoggerLevelColor(logLevel));
            return $"<color={hexColorString}>{FormatLogLevelLabel(logLevel.ToString(), isSelected)}</color>";
        }

        private UnityEngine.Color GetChannelLoggerLevelColor(ChannelLoggerLevel loggerLevel)
        {
            // Only Verbose, Debug, Warning and Error have their own colours here, and every other
            // ChannelLoggerLevel value is shown grey.
            switch (loggerLevel)
            {
                case ChannelLoggerLevel.Verbose: return UguiDebugMenuStyle.ColorBlue;
                case ChannelLoggerLevel.Debug: return UguiDebugMenuStyle.ColorGreen;
                case ChannelLoggerLevel.Warning: return UguiDebugMenuStyle.ColorYellow;
                case ChannelLoggerLevel.Error: return UguiDebugMenuStyle.ColorRed;
                default: return UguiDebugMenuStyle.ColorGrey;
            }
        }

        /// <summary>
        /// The toggle starts from the Unity logger's current enabled state and writes straight back
        /// to it.
        /// </summary>
        private void AddEngineLoggingEntries(DebugMenuEntrySet entrySet)
        {
            bool shouldLog = Debug.logger.logEnabled;
            // Debug.logger is Unity's default logger. The lambda writes logEnabled straight away,
            // and nothing in this code saves the choice.
            entrySet.AddToggleEntry($"Logging/Unity Engine Logging Enabled: ", shouldLog, (toggleValue) => Debug.logger.logEnabled = toggleValue);
        }
        
    }
}
