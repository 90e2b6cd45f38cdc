/*
 * Adds one debug-menu action that dispatches ResetPlayerSignal. The command gets an injected
 * builder and asks it to fill the entry set.
 */
using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	public class EditorOnlyDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject] public EditorOnlyDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}

	public class EditorOnlyDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject] public ResetPlayerSignal ResetPlayerSignal { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			// Dispatch is passed as a delegate, so the reset fires only when the entry is chosen,
			// not while the menu is built.
			entrySet.AddActionEntry("Persistence/Reset Player", ResetPlayerSignal.Dispatch);
		}
	}
}
