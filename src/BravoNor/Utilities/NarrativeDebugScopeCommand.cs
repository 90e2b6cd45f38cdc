/*
 * Fills a debug menu scope with the entries that NarrativeDebugEntrySetBuilder adds.
 */
namespace BravoNor.Utilities
{
	public class NarrativeDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject] public NarrativeDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
