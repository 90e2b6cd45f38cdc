using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Shows the packs won in the game; the pack rewards view tells the rewards coordinator when
	/// the player has seen them.
	/// </summary>
	public class ShowRewardedPacksCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public PrefabListLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			Screen.PrefabPaths.Add("Prefabs/UI/" + ScreenName.GAME_OVER_PACK_REWARDS);
			Screen.Name = ScreenName.GAME_OVER_PACK_REWARDS;
			Screen.ScreenConfig = new ScreenConfig
			{
				HudConfig = TopHudConfig.HiddenConfig
			};
			ScreenLoader.ReplaceScreenAsync(Screen);
		}
	}
}
