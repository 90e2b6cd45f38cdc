/*
 * Keeps the most recent log messages, 20 by default, in a fixed-size ring buffer that GetHistory
 * lists. Both Notify overloads build a timestamped entry, and AddNewIndex picks its slot. It
 * appends while there is room and, once the buffer is full, overwrites the oldest entry and moves
 * the start forward. FirstEntryIndex marks the oldest entry, and EntryCount is the number of slots
 * in use.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Common
{
    public class ChannelLoggerHistory : ChannelListener
    {
        private const int DEFAULT_HISTORY_LENGTH = 20;

        private LogEntry[] LogEntries;

        private int FirstEntryIndex;
        private int EntryCount;

        public ChannelLoggerHistory()
        {
            SetHistorySize(DEFAULT_HISTORY_LENGTH);
        }

        [Inject]
        public TimeProvider Timer { private get; set; }

        public void SetHistorySize(int numMessages)
        {
            // Resizing discards every stored entry rather than copying the entries over.
            LogEntries = new LogEntry[numMessages];
            FirstEntryIndex = 0;
            EntryCount = 0;
        }

        private void AddEntry(string channelName, ChannelLoggerLevel logLevel, string message)
        {
            var idx = AddNewIndex();

            LogEntry newEntry = BuildEntry(channelName, logLevel);
            newEntry.Message = message;

            LogEntries[idx] = newEntry;
        }

        public List<string> GetHistory(int maxRecords = 0)
        {
            // A maxRecords of 0 or less means all entries. Reading starts at the oldest entry, so
            // a positive limit returns the oldest entries, not the newest.
            var records = maxRecords > 0 ? Math.Min(maxRecords, EntryCount) : EntryCount;

            var historyList = new List<string>(records);

            for (var i = 0; i < records; ++i)
            {
                var idx = (FirstEntryIndex + i) % LogEntries.Length;
                historyList.Add(LogEntries[idx].ToString());
            }

            return historyList;
        }

        private int AddNewIndex()
        {
            int newCount = EntryCount + 1;

            // When the buffer is full, the oldest slot is reused and the start advances past it,
            // wrapping to 0. With a capacity of 3 and four messages, the fourth goes into slot 0
            // and FirstEntryIndex becomes 1; GetHistory then reads slots 1, 2 and 0 and returns
            // messages 2, 3 and 4.
            if (newCount > LogEntries.Length)
            {
                var replacedIdx = FirstEntryIndex;
                ++FirstEntryIndex;
                if (FirstEntryIndex >= LogEntries.Length)
                {
                    FirstEntryIndex = 0;
                }
                return replacedIdx;
            }
            else
            {
                // When the buffer is not full, the next free slot is the start plus the count,
                // wrapped once. One wrap is enough because both values are below the length, so
                // their sum is below twice the length.
                var newIdx = FirstEntryIndex + EntryCount;
                if (newIdx >= LogEntries.Length)
                {
                    newIdx -= LogEntries.Length;
                }

                EntryCount = newCount;
                return newIdx;
            }
        }

        public void Notify(string channelName, ChannelLoggerLevel level, string message)
        {
            AddEntry(channelName, level, message);
        }

        public void Notify(string channelName, ChannelLoggerLevel level, ChannelLogger.MessageCreator messageCreator)
        {
            AddEntry(channelName, level, messageCreator);
        }

        private void AddEntry(string channelName, ChannelLoggerLevel logLevel, ChannelLogger.MessageCreator messageCreator)
        {
            var idx = AddNewIndex();

            LogEntry newEntry = BuildEntry(channelName, logLevel);
            newEntry.Message = messageCreator();

            LogEntries[idx] = newEntry;
        }

        private LogEntry BuildEntry(string channelName, ChannelLoggerLevel logLevel)
        {
            return new LogEntry
            {
                Timestamp = Timer.GetCurrentTimeStampString(),
                Channel = channelName,
                LogLevel = logLevel
            };
        }
    }
}
