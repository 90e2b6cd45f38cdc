using BravoNor.Game;
using BravoNor.LocalDataStore;
using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Adds the user debug entries to the debug menu.
	/// </summary>
	public class UserDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public UserDebugEntrySetBuilder RelevantSetBuilder { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSetBuilder.AddEntries(entrySet);
		}
	}

	/// <summary>
	/// Debug menu entries that wipe what is stored for the user: the user record, the local data
	/// and the PvE progress.
	/// </summary>
	public class UserDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject] public ResetCurrentUserSignal ResetCurrentUserSignal { private get; set; }
		[Inject] public ClearLocalDataSignal ClearLocalDataSignal { private get; set; }
		[Inject] public ClearPlayerProgressSignal ClearPlayerProgressSignal { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry("User/Reset Current User", () => ResetCurrentUserSignal.Dispatch());
			entrySet.AddActionEntry("User/Clear Local Data", () => ClearLocalDataSignal.Dispatch());
			entrySet.AddActionEntry("User/Clear Player Progress", () => ClearPlayerProgressSignal.Dispatch());
		}
	}
}
