/*
 * Concedes for the local player, using the concede service from the default binding and the local
 * player id from the game model.
 */
namespace BravoNor.Game
{
    using Core.Services;
    using Core.Utilities;

    public class ConcedeForPlayerCommand : ConcedeCommand
    {
        [Inject]
        public ConcedeService Service { private get; set; }

        protected override int GetPlayerId(GameModel gameModel)
        {
            return gameModel.LocalPlayerId;
        }

        protected override ConcedeService GetService()
        {
            return Service;
        }
    }
}
