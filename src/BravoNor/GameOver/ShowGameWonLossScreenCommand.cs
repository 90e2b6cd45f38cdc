using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.UI;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Puts the won or the lost screen of the played faction over the board, with the winning
	/// hero on it. The screen reports its end through YouWonLostScreenDismissedSignal, which moves
	/// the game over flow on.
	/// </summary>
	public class ShowGameWonLossScreenCommand : HeroesCommand
	{
		[Inject]
		public FactionType PlayedAs { private get; set; }

		[Inject]
		public bool Won { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public GameOverLoadableScreen Screen { private get; set; }

		[Inject]
		public GameConfigUtils GameConfigUtils { private get; set; }

		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }

		public override void Execute()
		{
			string screenName = Won ? ScreenName.PVE_YOU_WON : ScreenName.PVE_YOU_LOST;
			Screen.GameConfigUtils = GameConfigUtils;
			Screen.ResourceLoader = ResourceLoader;
			Screen.GameWon = Won;
			Screen.PrefabPaths.Add("Prefabs/UI/GameOver/" + screenName + PlayedAs);
			Screen.Name = screenName;
			Screen.ScreenConfig = new ScreenConfig
			{
				HudConfig = TopHudConfig.HiddenConfig
			};
			ScreenLoader.OverlayScreenAsync(Screen);
		}
	}
}
