/*
 * A timed command that logs its execution on the MTX channel, then asks the Nimble catalog
 * provider to refresh its catalog. It returns without retaining itself.
 */
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
	public class RefreshNimbleCatalogCommand : TimedCommand
	{
		[Inject]
		public NimbleCatalogProvider NimbleCatalogProvider { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		protected override void OnExecute()
		{
			ChannelLogger.LogDebug("MTX", "[RefreshNimbleCatalogCommand] Execute");
			NimbleCatalogProvider.RefreshCatalog();
		}
	}
}
