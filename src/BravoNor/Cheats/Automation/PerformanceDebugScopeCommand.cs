/*
 * Debug menu scope command that fills its entry set from the injected performance builder, so the
 * Performance entries are added whenever this command builds its scope.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Cheats.Automation
{
    public class PerformanceDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public PerformanceDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries (DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries (entrySet);
		}
	}
}
