/*
 * A debug menu scope whose entries come entirely from the injected Crazy Dave entry builder.
 */
using BravoNor.Utilities;

namespace BravoNor.Utilities
{
	public class CrazyDaveDebugScopeCommand : AddDebugMenuScopeCommand
	{
		public CrazyDaveDebugScopeCommand() {}

		[Inject]
		public CrazyDaveDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
