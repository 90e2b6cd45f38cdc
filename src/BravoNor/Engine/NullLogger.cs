/*
 * Logger that discards every message and never invokes message creators, so no message text is
 * built.
 */
namespace BravoNor.Engine {
    public class NullLogger : ChannelLogger {
        protected override void Log(string channelName, ChannelLoggerLevel level, string message) {
        }

        protected override void Log(string channelName, ChannelLoggerLevel level, ChannelLogger.MessageCreator messageCreator) {
        }
    }
}
