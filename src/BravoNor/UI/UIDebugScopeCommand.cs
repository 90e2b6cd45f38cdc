/*
 * Debug menu scope whose entries are exactly those added by the injected UIDebugEntrySetBuilder.
 */
using BravoNor.Utilities;

namespace BravoNor.UI
{
	public class UIDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public UIDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
