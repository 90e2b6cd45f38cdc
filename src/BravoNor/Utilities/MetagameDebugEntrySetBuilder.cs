/*
 * Adds a debug menu action, "Metagame/Update Swrve Campaigns", that dispatches
 * UpdateSwrveCampaignsSignal with a callback that does nothing.
 */
namespace BravoNor.Utilities
{
	public class MetagameDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject] public BravoNor.Swrve.UpdateSwrveCampaignsSignal UpdateSwrveCampaignsSignal { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry("Metagame/Update Swrve Campaigns", () =>
			{
				UpdateSwrveCampaignsSignal.Dispatch((x) => { });
			});
		}
	}
}
