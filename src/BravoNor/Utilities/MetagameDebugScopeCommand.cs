/*
 * Fills a debug menu scope with the entries that MetagameDebugEntrySetBuilder adds.
 */
using BravoNor.Game;

namespace BravoNor.Utilities
{
	public class MetagameDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public MetagameDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
