/*
 * If the game model is in the Error state, this command reports the stored error as fatal and
 * fails the command. Otherwise it returns without doing anything.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class CheckForGameErrorCommand : HeroesCommand
	{
		[Inject]
		public GameModel GameModel { private get; set; }

        [Inject]
        public GameErrorNotifier ErrorNotifier { private get; set; }

		public override void Execute()
		{
			if (GameModel.GameState == GameState.Error)
			{
                ErrorNotifier.NotifyOfFatalError(GameModel.GameError);
 				Fail();
			}
		}
	}
}
