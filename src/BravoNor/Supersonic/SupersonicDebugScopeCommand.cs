/*
 * Fills the ad debug menu scope by handing the entry set to the injected entry-set builder.
 */
using BravoNor.Utilities;

namespace BravoNor.Supersonic
{
	public class SupersonicDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public SupersonicDebugEntrySetBuilder RelevantSetBuilder { private get; set; }
		
		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSetBuilder.AddEntries(entrySet);
		}
	}
}
