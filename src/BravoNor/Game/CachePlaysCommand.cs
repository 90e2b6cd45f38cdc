/*
 * When executed, asks the current game facade for the local player's valid plays and stores that
 * list in the play cache.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Application;

namespace BravoNor.Game
{
    public class CachePlaysCommand : HeroesCommand
    {
        [Inject]
        public GameFacadeDecider GameFacadeDecider { private get; set; }

        [Inject]
        public PlayCache PlayCache { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        public override void Execute()
        {
            GameFacade facade = GameFacadeDecider.GetGameFacade();
            PoolableList<BravoNor.Engine.Dtos.Play> plays = facade.GetValidPlays(GameModel.LocalPlayerId);
            PlayCache.CachePlays(plays);
        }
    }
}
