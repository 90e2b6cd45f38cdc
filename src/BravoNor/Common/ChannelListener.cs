/*
 * Receives channel log notifications either as a finished message or as a creator delegate that
 * builds one.
 */
using BravoNor.Engine;

namespace BravoNor.Common
{
	public interface ChannelListener
	{
		void Notify(string channelName, ChannelLoggerLevel level, string message);
		void Notify(string channelName, ChannelLoggerLevel level, ChannelLogger.MessageCreator messageCreator);
	}

}
