/*
 * Unbounded first-in, first-out buffer of timestamped log entries, filled by Enqueue and drained
 * in chunks by GetNextChunk. Entries are stamped through the injected TimeProvider as they are
 * enqueued, so TimeStamper must be injected before the first Enqueue.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Common
{
    public class ChannelHistoryQueue
    {
        private readonly Queue<LogEntry> LogEntries = new Queue<LogEntry>();

        public ChannelHistoryQueue()
        {
        }

        [Inject]
        public TimeProvider TimeStamper { private get; set; }

        public void Enqueue(string channelName, ChannelLoggerLevel level, string message)
        {
            LogEntry entry = CreateBaseEntry(channelName, level);
            entry.Message = message;
            LogEntries.Enqueue(entry);
        }

        private LogEntry CreateBaseEntry(string channelName, ChannelLoggerLevel level)
        {
            return new LogEntry
            {
                Channel = channelName,
                LogLevel = level,
                Timestamp = TimeStamper.GetCurrentTimeStampString()
            };
        }

        public void Enqueue(string channelName, ChannelLoggerLevel level, ChannelLogger.MessageCreator messageCreator)
        {
            LogEntry entry = CreateBaseEntry(channelName, level);
            // The message delegate runs now, at enqueue time, not when the chunk is later written.
            entry.Message = messageCreator();
            LogEntries.Enqueue(entry);
        }

        public ICollection<LogEntry> GetNextChunk(int entryLimit)
        {
            var counter = 0;
            var chunk = new List<LogEntry>();

            // The post-increment lets the loop run at most entryLimit times, and a limit of 0 or
            // less returns an empty list. With 25 entries and a limit of 10, successive calls
            // return 10, 10 and 5 entries, then none.
            while (counter++ < entryLimit && LogEntries.Count > 0)
            {
                chunk.Add(LogEntries.Dequeue());
            }

            return chunk;
        }
    }
}
