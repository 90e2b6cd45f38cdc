/*
 * After a game, updates the counter of games played without the Elo multiplier, then records a
 * completed PvE game for the player's faction and saves the user data.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using strange.extensions.command.impl;

namespace BravoNor.Game
{
	public class RecordGameCompletedCommand : HeroesCommand
	{
		[Inject]
		public GameConfig GameConfig { private get; set; }
		
		[Inject]
		public UserService UserService { private get; set; }

		[Inject]
		public GamesPlayedWithoutEloMultiplierUpdater GamesWithoutEloUpdater { private get; set; }

		public override void Execute()
		{
			GamesWithoutEloUpdater.UpdateGamesPlayedWithoutEloMultiplier();
			RecordGameCompleted();
		}

		private void RecordGameCompleted()
		{
			// Any faction other than Plants is counted under the Zombies tag.
			UserTag tag = GameConfig.PlayerSelectionData.Faction == FactionType.Plants ? UserTag.PvEGamesCompletedAsPlants : UserTag.PvEGamesCompletedAsZombies;
			UserService.Tag(tag,1);
			UserService.Save();
		}
	}
}
