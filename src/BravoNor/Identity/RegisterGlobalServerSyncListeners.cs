using BravoNor.Application;
using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
	/// <summary>
	/// Watches every completed sync: when any data type failed, OnlineRequiredForServerSyncSignal is
	/// dispatched, for whoever waits on a sync to react.
	/// </summary>
	public class RegisterGlobalServerSyncListeners : HeroesCommand
	{
		[Inject]
		public ISyncCoordinator SyncCoordinator { private get; set; }

		[Inject]
		public OnlineRequiredForServerSyncSignal OnlineRequiredForServerSyncSignal { private get; set; }

		public override void Execute()
		{
			OnlineRequiredForServerSyncSignal signal = OnlineRequiredForServerSyncSignal;
			SyncCoordinator.AddSyncCompleteAction(results =>
			{
				if (results.SyncResults.ContainsValue(SyncStatus.Failed))
				{
					signal.Dispatch();
				}
			});
		}
	}
}
