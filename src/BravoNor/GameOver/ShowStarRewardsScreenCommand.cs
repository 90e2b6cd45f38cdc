using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Shows the ranked stars won or lost in the game; its view tells the game over flow when it
	/// is done.
	/// </summary>
	public class ShowStarRewardsScreenCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public PrefabListLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			Screen.PrefabPaths.Add("Prefabs/UI/" + ScreenName.STAR_REWARDS);
			Screen.Name = ScreenName.STAR_REWARDS;
			Screen.ScreenConfig = new ScreenConfig
			{
				HudConfig = TopHudConfig.HiddenConfig
			};
			ScreenLoader.ReplaceScreenAsync(Screen);
		}
	}
}
