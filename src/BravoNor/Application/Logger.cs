/*
 * Logging contract with Log, LogError and LogWarning, each taking any object as its message.
 */
namespace BravoNor.Application
{
	public interface Logger
	{
		void Log(object message);
		void LogError(object message);
		void LogWarning(object message);
	}
}
