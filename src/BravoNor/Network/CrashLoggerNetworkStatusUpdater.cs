/*
 * Keeps a crash-report key named NetworkStatus in step with the network status observer. Init
 * subscribes to status changes and then writes the current status once, so the key has a value
 * even before the first change. Each update logs on the NET channel and stores the status as a
 * string.
 */
using BravoNor.Crashlytics;
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Network
{
    public class CrashLoggerNetworkStatusUpdater
    {
		[Inject]
		public StatusObserver<NimbleBridge_Network.NimbleBridge_Network_Status> NimbleNetworkStatusObserver { private get; set; }

		[Inject]
		public CrashReportEnhancer CrashReportEnhancer { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public CrashLoggerNetworkStatusUpdater ()
        {
        }

        public void Init()
        {
			ChannelLogger.LogDebug("NET", "[CrashLoggerNetworkStatusUpdater] Init");
			NimbleNetworkStatusObserver.AddListener (UpdateCrashLogger);
			UpdateCrashLogger(NimbleNetworkStatusObserver.GetCurrentStatus());
        }

		void UpdateCrashLogger (NimbleBridge_Network.NimbleBridge_Network_Status networkStatus)
		{
			ChannelLogger.LogDebug("NET", string.Format("[CrashLoggerNetworkStatusUpdater] Updating status to: {0}", networkStatus));
			CrashReportEnhancer.SetKeyValue ("NetworkStatus", networkStatus.ToString ());
		}
    }
}
