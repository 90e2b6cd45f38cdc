/*
 * Runs plays against a separate simulated game instead of the live one. The simulation's injector
 * is created on first use from the outer injector and RNG provider, then kept for this object's
 * lifetime. Every method resolves objects through it. CopyCurrentGameState copies the current game
 * into the simulation, which otherwise keeps whatever state earlier plays left. ProcessPlay picks
 * a service by play type from the simulation's ServiceFactory, and ClearHistory empties the
 * simulation's history.
 */
using System;
using BravoNor.Core;
using BravoNor.Core.AI;
using BravoNor.Engine.Dtos;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.Multiplayer.Networking
{
    public class ServerAuthoritativeGamePredictor : GamePredictor
    {
        [Inject]
        public SimulatedGameSpawner GameSpawner { private get; set; }

        [Inject]
        public IInjector OutterInjector { private get; set; }

        [Inject]
        public DefaultRngProvider RngProvider { private get; set; }

        [Inject]
        public GameStateCopier GameStateCopier { private get; set; }

        private IInjector PredictiveModelInjector;

		public void ProcessPlay(Play play) {
			GetService(play).Process(play);
		}

		public void ProcessPlay(Play play, Action onSuccess, Action<ServiceFailure> onFailure) {
			var service = GetService(play);
			// Subscribing before Process ensures the callbacks are attached even if the service
			// finishes during Process.
			new ServiceSubscription().Subscribe(service, onSuccess, onFailure);
			service.Process(play);
		}

		public void ClearHistory() {
			GetBoundInstance<BravoNor.Engine.History>().RemoveAllRecordsWithoutReturningToPool();
		}

        private Service GetService(Play play)
        {
            return GetBoundInstance<ServiceFactory>().GetService(play.Type);
        }
        
        public T GetBoundInstance<T>()
        {
            return GetPredictionModelInjector().binder.GetInstance<T>();
        }

        private IInjector GetPredictionModelInjector()
        {
            // The simulation is built once; later calls reuse it, so no fresh game is created per
            // play.
            if (PredictiveModelInjector == null)
            {
                PredictiveModelInjector = GameSpawner.CreateSimulationForPrediction(OutterInjector, RngProvider);
            }
            return PredictiveModelInjector;
        }

        public void CopyCurrentGameState()
        {
            var predictiveInjector = GetPredictionModelInjector();
            GameStateCopier.CopyGameStateTo(predictiveInjector);
        }

        public GameFacade CreateFacade()
        {
            var predictiveInjector = GetPredictionModelInjector();
            GameFacade facade = new GameFacade();
            // The facade is injected from the simulation, so it sees predicted state, not the live
            // game.
            predictiveInjector.Inject(facade);
            return facade;
        }
	}
}
