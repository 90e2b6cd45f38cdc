/*
 * Concedes on behalf of the opponent, using the concede service bound under the PvP context key
 * and the opponent's player id from the game model.
 */
namespace BravoNor.Game
{
    using Core;
    using Core.Services;
    using Core.Utilities;

    public class ConcedeForOpponentCommand : ConcedeCommand
    {
        [Inject(PvpContextKey.NAME)]
        public ConcedeService Service { private get; set; }

        protected override int GetPlayerId(GameModel gameModel)
        {
            return gameModel.OpponentPlayerId;
        }

        protected override ConcedeService GetService()
        {
            return this.Service;
        }
    }
}
