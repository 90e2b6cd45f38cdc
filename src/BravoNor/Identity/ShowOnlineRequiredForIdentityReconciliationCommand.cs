using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Identity
{
	/// <summary>
	/// Overlays the blocking online-required screen, once: a second request while it is the top
	/// screen does nothing.
	/// </summary>
	public class ShowOnlineRequiredForIdentityReconciliationCommand : HeroesCommand
	{
		private const string SCREEN_NAME = "OnlineRequiredForIdentityReconciliation";

		[Inject]
		public PrefabListLoadableScreen Screen { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		public override void Execute()
		{
			ScreenRequest topScreen = ScreenLoader.GetTopScreen();
			if (topScreen != null && topScreen.Name == SCREEN_NAME)
			{
				return;
			}

			Screen.Name = SCREEN_NAME;
			Screen.PrefabPaths.Add("Identity/Prefabs/" + SCREEN_NAME);
			ScreenLoader.OverlayScreenBlocking(Screen);
		}
	}
}
