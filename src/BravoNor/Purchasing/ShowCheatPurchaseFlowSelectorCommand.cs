/*
 * Adds the cheat purchase flow selector prefab to the injected screen and overlays it
 * asynchronously.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
	public class ShowCheatPurchaseFlowSelectorCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public PrefabListLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			// The path is appended rather than replacing the list, so any prefab paths already on
			// the injected screen instance are loaded too.
			Screen.PrefabPaths.Add("Prefabs/UI/Store/CheatPurchaseFlowSelector");
			ScreenLoader.OverlayScreenAsync(Screen);
		}
	}
}
