/*
 * A debug menu scope whose entries come entirely from the injected asset-bundle entry builder.
 */
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class AssetBundleDebugScopeCommand : AddDebugMenuScopeCommand
	{
		public AssetBundleDebugScopeCommand() {}

		[Inject]
		public AssetBundleDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
