/*
 * Ends the game by conceding for the local player through the concede service bound under the PvP
 * context key, unlike ConcedeForPlayerCommand, which uses the default binding.
 */
namespace BravoNor.Game
{
    using Core;
    using Core.Services;
    using Core.Utilities;

    public class EndInactiveGameCommand : ConcedeCommand
    {
        [Inject(PvpContextKey.NAME)]
        public ConcedeService Service { private get; set; }

        protected override int GetPlayerId(GameModel gameModel)
        {
            return gameModel.LocalPlayerId;
        }

        protected override ConcedeService GetService()
        {
            return this.Service;
        }
    }
}
