/*
 * Starts and stops the recording of channel log output. Start attaches the history queue adapter
 * to the channel server, begins the history updater, and arranges for Stop to run on app quit.
 * Stop undoes all three.
 */
using BravoNor.Common;

namespace BravoNor.Application
{
	public class LogHistoryController
	{
		[Inject] public LoggerHistoryUpdater LogHistoryUpdater { private get; set; }

		[Inject] public ChannelLoggerServer ChannelServer { private get; set; }
		[Inject] public ChannelLoggerHistoryQueueAdapter HistoryQueueAdapter { private get; set; }
		[Inject] public AppQuitSignal AppQuitSignal { private get; set; }

		public virtual void Start()
		{
			AppQuitSignal.AddListener(Stop);
			ChannelServer.AddListener(HistoryQueueAdapter);
			LogHistoryUpdater.StartUpdating();
		}

		public virtual void Stop()
		{
			AppQuitSignal.RemoveListener(Stop);
			ChannelServer.RemoveListener(HistoryQueueAdapter);
			LogHistoryUpdater.StopUpdating();
		}

		public bool IsLogging()
		{
			return LogHistoryUpdater.IsAlreadyLogging();
		}
	}
}
