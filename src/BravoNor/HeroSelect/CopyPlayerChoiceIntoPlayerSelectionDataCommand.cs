/*
 * Asks the selection-data setter to fill in the local player's hero and deck for a PvP game.
 */
using BravoNor.Application;
using BravoNor.Game;

namespace BravoNor.HeroSelect
{
	public class CopyPlayerChoiceIntoPlayerSelectionDataCommand : HeroesCommand
	{
		[Inject]
		public GameConfigPlayerSelectionDataSetter PlayerSelectionDataSetter
		{
			private get;
			set;
		}

		public override void Execute()
		{
			PlayerSelectionDataSetter.SetLocalPlayerHeroAndDeckForPvpGame();
		}
	}
}
