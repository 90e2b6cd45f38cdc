/*
 * Pops the top screen only when its name is "PurchaseOverlay", so a different screen on top is
 * left in place.
 */
namespace BravoNor.Store
{
    using BravoNor.Application;
    using BravoNor.Common;

    public class HidePurchaseOverlayCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		public override void Execute()
		{
			if ("PurchaseOverlay" == ScreenLoader.GetTopScreen().Name)
			{
				ScreenLoader.PopScreen();
			}
		}
	}
}
