/*
 * Creates a ChannelLoggerHistoryPersistor that writes the shared ChannelHistoryQueue to a new text
 * file in the history logging folder. Create asks FileSystem to create that folder, opens a writer
 * for a file named after the current UTC time, and wraps it in a StringFileWriter.
 */
using System.IO;
using BravoNor.Application;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;

namespace BravoNor.Common
{
    public class ChannelLoggerHistoryPersistorFactory
    {
        public const string
            DATE_FORMAT = "MM-dd_HH-mm-ss";

        public ChannelLoggerHistoryPersistorFactory()
        {
        }

        [Inject]
        public ChannelHistoryQueue HistoryQueue { private get; set; }

        [Inject]
        public FileSystem File { private get; set; }

        [Inject]
        public FilePaths Paths { private get; set; }

        [Inject]
        public DateTimeFactory DateProvider { get; set; }

        public virtual LoggerHistoryPersistor Create()
        {
            var directory = Paths.GetHistoryLoggingPath();
            File.CreateDirectory(directory);

            string filePath = BuildFullPathToFile(directory);
            TextWriter textWriter = File.CreateFileWriter(filePath);

            return new ChannelLoggerHistoryPersistor(HistoryQueue, new StringFileWriter(textWriter));
        }

        private string BuildFullPathToFile(string logPath)
        {
            // DATE_FORMAT has no year and one-second resolution, so files from two Create calls in
            // the same second get the same name.
            var fileName = string.Format("{0}.{1}", DateProvider.UtcNow().ToString(DATE_FORMAT), "txt");
            return Path.Combine(logPath, fileName);
        }
    }
}
