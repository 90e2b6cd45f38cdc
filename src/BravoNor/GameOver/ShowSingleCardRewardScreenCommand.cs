using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Shows the single card the player was rewarded, on the reward screen of a win.
	/// </summary>
	public class ShowSingleCardRewardScreenCommand : HeroesCommand
	{
		[Inject]
		public int CardId { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public SingleCardRewardLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			Screen.CardId = CardId;
			Screen.ScreenType = SingleCardRewardScreenType.Win;
			Screen.PrefabPaths.Add("Prefabs/UI/" + ScreenName.SINGLE_CARD_REWARD_SCREEN);
			Screen.Name = ScreenName.SINGLE_CARD_REWARD_SCREEN;
			Screen.ScreenConfig = new ScreenConfig
			{
				HudConfig = TopHudConfig.HiddenConfig
			};
			ScreenLoader.ReplaceScreenAsync(Screen);
		}
	}
}
