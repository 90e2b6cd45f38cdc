/*
 * Logs a numbered, named event with its parameters kept in the given order.
 */
using strange.extensions.signal.api;

namespace BravoNor.Common
{
	public interface NimbleCustomEventLoggerInterface
	{
		void LogEvent(int eventNumber, string eventName, params string[] orderedParameters);
	}
}
