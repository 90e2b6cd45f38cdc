/*
 * Writes queued log entries to a FileWriter in chunks. Each Persist call takes at most ChunkSize
 * entries from the shared ChannelHistoryQueue, writes them one per line and flushes. Entries
 * beyond the chunk stay queued for later calls, and an empty chunk writes and flushes nothing.
 * Dispose closes the writer, and NullHistoryPersistor accepts the same calls but does nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BravoNor.Application;

namespace BravoNor.Common
{
    public class ChannelLoggerHistoryPersistor : IDisposable, LoggerHistoryPersistor
    {
        /// <summary>
        /// Defaults to 10 entries per Persist call; because it is a public field, it can be changed
        /// between calls.
        /// </summary>
        public int ChunkSize = 10;

        private readonly ChannelHistoryQueue History;
        private readonly FileWriter Writer;

        public ChannelLoggerHistoryPersistor(ChannelHistoryQueue history, FileWriter writer)
        {
            History = history;
            Writer = writer;
        }

        public virtual void Persist()
        {
            ICollection<LogEntry> entries = History.GetNextChunk(ChunkSize);

            if (entries.Count <= 0)
            {
                return;
            }

            WriteChunk(entries);
        }

        private void WriteChunk(IEnumerable<LogEntry> entries)
        {
            StringBuilder builder = BuildLogString(entries);
            Writer.Write(builder.ToString());
            Writer.Flush();
        }

        private static StringBuilder BuildLogString(IEnumerable<LogEntry> entries)
        {
            var builder = new StringBuilder();

            foreach (LogEntry entry in entries)
            {
                builder.AppendLine(entry.ToString());
            }

            return builder;
        }

        public void Dispose()
        {
            Writer.Close();
        }
    }

    public sealed class NullHistoryPersistor : IDisposable, LoggerHistoryPersistor
    {
        public void Persist()
        {
        }

        public void Dispose()
        {
        }
    }
}
