/*
 * Debug-menu scope command that fills its entry set by handing it to the injected network entry
 * builder.
 */
using BravoNor.Utilities;

namespace BravoNor.Network
{
    public class NetworkDebugScopeCommand : AddDebugMenuScopeCommand
    {
		#region Injections

		[Inject]
		public NetworkDebugEntrySetBuilder RelevantSetBuilder { private get; set; }

		#endregion

		public NetworkDebugScopeCommand()
        {
        }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSetBuilder.AddEntries(entrySet);
		}
    }
}
