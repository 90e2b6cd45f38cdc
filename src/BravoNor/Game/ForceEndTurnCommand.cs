/*
 * Forces the local player's turn to end through ForceEndTurnService. Execute retains the command,
 * dispatches TurnForcedToEndSignal, subscribes to the service and then sends a ForceEndTurn play.
 * The command stays open until the service reports back. On success it dispatches
 * GameStateUpdatedSignal, and on failure it logs; both paths release the command.
 */
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    public class ForceEndTurnSignal : strange.extensions.signal.impl.Signal
    {
    }
    
    public class ForceEndTurnCommand : HeroesCommand
    {
        [Inject]
        public ForceEndTurnService ForceEndTurnService { private get; set; }
        
        [Inject]
        public GameModel GameModel { private get; set; }
        
        [Inject]
        public ChannelLogger Logger { private get; set; }
        
        [Inject]
        public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }
        
        [Inject]
        public TurnForcedToEndSignal TurnForcedToEndSignal { private get; set; }
        
        [Inject]
        public InstanceManager Instances { private get; set; }
        
        public override void Execute()
        {
            // Retain keeps the command open after Execute returns, until one of the service
            // handlers calls Release.
            Retain();
            TurnForcedToEndSignal.Dispatch();
            SendForceEndTurnToService();
        }

        private void SendForceEndTurnToService()
        {
            // The subscription is made before Process runs, so a result reported during Process
            // still reaches the handlers.
            SubscribeToService();
            ForceEndTurn();
        }

        private void SubscribeToService()
        {
            var subscription = new ServiceSubscription();
            subscription.Subscribe(ForceEndTurnService, HandleServiceSuccess, HandleServiceFailure);
        }

        private void ForceEndTurn()
        {
            // The Play is taken from InstanceManager and returned as soon as Process returns, so
            // it shouldn't be referenced after this call.
            var play = Instances.Acquire<Play>(true);
            play.Type = PlayType.ForceEndTurn;
            play.PlayerId = GameModel.LocalPlayerId;
            ForceEndTurnService.Process(play);
            Instances.Return(play);
        }

        private void HandleServiceFailure(ServiceFailure serviceFailure)
        {
            // A failure only logs and releases; GameStateUpdatedSignal is not dispatched.
            Logger.LogError("GAME", "ForceEndTurn failure: " + serviceFailure);
            Release();
        }

        private void HandleServiceSuccess()
        {
            GameStateUpdatedSignal.Dispatch();
            Release();
        }
    }
}
