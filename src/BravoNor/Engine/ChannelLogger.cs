/*
 * Abstract logger that tags each message with a channel name and a level. The public helpers only
 * choose a level and forward to one of two abstract Log overloads, which subclasses implement. One
 * overload takes a finished string and the other takes a MessageCreator callback.
 */
namespace BravoNor.Engine {
    public abstract class ChannelLogger {

        /// <summary>
        /// A callback that builds the message text, so an implementation can build the text only
        /// when it uses it.
        /// </summary>
        public delegate string MessageCreator();

        // Log Functions
        protected abstract void Log(string channelName, ChannelLoggerLevel level, string message);
        /// <summary>
        /// Subclasses decide whether and when to invoke messageCreator; NullLogger never calls it.
        /// </summary>
        protected abstract void Log(string channelName, ChannelLoggerLevel level, MessageCreator messageCreator);

        public void LogVerbose(string channelName, string message) {
            Log(channelName, ChannelLoggerLevel.Verbose, message);
        }

        public virtual void LogVerbose(string channelName, MessageCreator messageCreator) {
            Log(channelName, ChannelLoggerLevel.Verbose, messageCreator);
        }

        public void LogDebug(string channelName, string message) {
            Log(channelName, ChannelLoggerLevel.Debug, message);
        }

        public virtual void LogDebug(string channelName, MessageCreator messageCreator) {
            Log(channelName, ChannelLoggerLevel.Debug, messageCreator);
        }

        public void LogWarning(string channelName, string message) {
            Log(channelName, ChannelLoggerLevel.Warning, message);
        }

        public virtual void LogWarning(string channelName, MessageCreator messageCreator) {
            Log(channelName, ChannelLoggerLevel.Warning, messageCreator);
        }

        /// <summary>
        /// Unlike the other string helpers, the string form of LogError is virtual, so a subclass
        /// can override it.
        /// </summary>
        public virtual void LogError(string channelName, string message) {
            Log(channelName, ChannelLoggerLevel.Error, message);
        }

        public virtual void LogError(string channelName, MessageCreator messageCreator) {
            Log(channelName, ChannelLoggerLevel.Error, messageCreator);
        }
    }
}
