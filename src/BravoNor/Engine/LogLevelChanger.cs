/*
 * Sets and reads the minimum log level for each channel, plus a default threshold; saved levels
 * can be listed, replaced as a whole map, or cleared, and SetThreshold takes a flag that says
 * whether to save the level too.
 */
using System.Collections.Generic;

namespace BravoNor.Engine
{
    public interface LogLevelChanger
    {
        void SetThreshold(string channelName, ChannelLoggerLevel minLevelToLog, bool saveValue);
        void SetDefaultThreshold(ChannelLoggerLevel minLevelToLog);
        ChannelLoggerLevel GetThreshold(string channelName);
        void ClearSavedLogLevels();
        Dictionary<string, ChannelLoggerLevel> GetSavedLogLevels();
        void SetAndSaveLogLevels(Dictionary<string, ChannelLoggerLevel> channelToLogLevelMap);
    }
}
