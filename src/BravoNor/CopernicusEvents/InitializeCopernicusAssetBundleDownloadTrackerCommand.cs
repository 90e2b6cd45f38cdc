/*
 * A TimedCommand whose OnExecute only calls Initialize on the injected asset bundle download
 * tracker.
 */
using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
	public class InitializeCopernicusAssetBundleDownloadTrackerCommand : TimedCommand
	{

		[Inject]
		public CopernicusAssetBundleDownloadTracker CopernicusAssetBundleDownloadTracker { private get; set; }

		protected override void OnExecute()
		{
			CopernicusAssetBundleDownloadTracker.Initialize();
		}
	}
}
