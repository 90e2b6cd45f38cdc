/*
 * Dispatches the player's and the opponent's hero levels from the game config on their two
 * signals. The level view mediator turns those signals into text.
 */
using BravoNor.Application;
using BravoNor.Game;
using strange.extensions.injector.api;

namespace BravoNor.HeroLevels
{
	public class SetHeroLevelsCommand : HeroesCommand
	{
		[Inject]
		public GameConfig GameConfig { private get; set; }

		[Inject]
		public SetAllyHeroLevelSignal SetAllyHeroLevelSignal { private get; set; }

		[Inject]
		public SetOpponentHeroLevelSignal SetOpponentHeroLevelSignal { private get; set; }

		public override void Execute()
		{
			SetAllyHeroLevelSignal.Dispatch(GameConfig.PlayerSelectionData.HeroLevel);
			SetOpponentHeroLevelSignal.Dispatch(GameConfig.OpponentSelectionData.HeroLevel);
		}
	}
}
