/*
 * Shows a store wait-spinner overlay named PurchaseOverlay. It uses the blocking overlay call
 * rather than the asynchronous one that the other store screens use.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
	public class ShowPurchaseOverlayCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public PrefabListLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			Screen.PrefabPaths.Add("Prefabs/UI/Store/StoreWaitSpinner");
			Screen.Name = "PurchaseOverlay";
			ScreenLoader.OverlayScreenBlocking(Screen);
		}
	}
}
