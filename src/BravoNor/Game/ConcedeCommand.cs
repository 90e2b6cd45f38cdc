/*
 * Sends a concede play to a concede service and handles its answer. Subclasses choose the player
 * id and the service. Execute retains the command, subscribes success and failure handlers, then
 * builds a Play of type Concede from a pooled instance and passes it to the service. Success
 * dispatches the game-state-updated signal, failure logs the error, and both paths release the
 * command.
 */
namespace BravoNor.Game
{
    using Application;
    using Core.Services;
    using Core.Utilities;
    using Engine;
    using Engine.Dtos;

    public abstract class ConcedeCommand : HeroesCommand
    {
        [Inject]
        public GameModel GameModel { private get; set; }
        [Inject]
        public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }

        protected abstract int GetPlayerId(GameModel gameModel);
        protected abstract ConcedeService GetService();

        public override void Execute()
        {
            // Retained before subscribing and calling the service, so the command stays alive
            // until one of the handlers calls Release.
            Retain();
            var service = GetService();
            // The subscription is made before Process is called, so an answer delivered during
            // Process still reaches the handlers.
            SubscribeToService(service);
            Concede(service);
        }


        private void SubscribeToService(ConcedeService service)
        {
            var subscription = new ServiceSubscription();
            subscription.Subscribe(service, HandleServiceSuccess, HandleServiceFailure);
        }


        private void Concede(ConcedeService service)
        {
            var play = Instances.Acquire<Play>(true);
            play.Type = PlayType.Concede;
            play.PlayerId = GetPlayerId(GameModel);
            service.Process(play);
            // The pooled play goes back to the instance manager as soon as Process returns.
            Instances.Return(play);
        }

        private void HandleServiceFailure(ServiceFailure failure)
        {
            Logger.LogError("GAME", "Cannot concede because: " + failure);
            Release();
        }

        private void HandleServiceSuccess()
        {
            GameStateUpdatedSignal.Dispatch();
            Release();
        }
    }
}
