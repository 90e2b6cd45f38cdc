/*
 * Submits an end-turn play of the injected PlayType for the local player to the end-turn service.
 * It announces a game-state update on success and logs a warning on failure. Retain keeps the
 * command alive until one of the two callbacks calls Release.
 */
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
namespace BravoNor.Game
{
    public class EndTurnCommand : HeroesCommand
    {
        [Inject] public EndTurnService Service { private get; set; }
        [Inject] public PlayType PlayType { private get; set; }
        [Inject] public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }
        [Inject] public GameModel GameModel { private get; set; }

        public override void Execute()
        {
            Retain();
            // Subscribing before Play means a response, even one raised inside Process, reaches
            // the handlers.
            ServiceSubscription subscription = new ServiceSubscription();
            subscription.Subscribe(Service, HandleServiceSuccess, HandleServiceFailure);
            Play();
        }

        private void Play()
        {
            var ply = new Play
            {
                Type = this.PlayType,
                PlayerId = GameModel.LocalPlayerId
            };

            Service.Process(ply);
        }

        private void HandleServiceSuccess()
        {
            GameStateUpdatedSignal.Dispatch();
            Release();
        }

        private void HandleServiceFailure(ServiceFailure failure)
        {
            // Failure is only logged: no game-state update is dispatched, and the command is still
            // released.
            CommandLogger.LogWarning("GAME", string.Format("EndTurnCommand failed because {0}",
                failure));
            Release();
        }
    }
}
