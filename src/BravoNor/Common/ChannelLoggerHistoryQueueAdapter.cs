/*
 * Channel listener that forwards every logged message, or its message delegate, to the shared
 * ChannelHistoryQueue, from which ChannelLoggerHistoryPersistor drains entries and writes them.
 */
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Common
{
    public class ChannelLoggerHistoryQueueAdapter : ChannelListener
    {
        public ChannelLoggerHistoryQueueAdapter()
        {
        }
        
        [Inject]
        public ChannelHistoryQueue HistoryQueue { private get; set; }

        public void Notify(string channelName, ChannelLoggerLevel level, string message)
        {
            HistoryQueue.Enqueue(channelName, level, message);
        }

        public void Notify(string channelName, ChannelLoggerLevel level, ChannelLogger.MessageCreator messageCreator)
        {
            HistoryQueue.Enqueue(channelName, level, messageCreator);
        }
    }
}
