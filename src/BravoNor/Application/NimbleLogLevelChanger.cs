/*
 * Reads and sets the log level as a NimbleBridge_Log.NimbleBridge_Log_Level value.
 */
namespace BravoNor.Application
{
	public interface NimbleLogLevelChanger
	{
		global::NimbleBridge_Log.NimbleBridge_Log_Level GetCurrentNimbleLevel();
		void SetNimbleLogLevel(global::NimbleBridge_Log.NimbleBridge_Log_Level level);
	}
}
