/*
 * Builds the dependency bindings for a PvP game context. It runs the base game bindings, then adds
 * PvP mappings through PvPGameContextMapper, singleton prediction and init-signal types, and the
 * PvP client and server-communication bindings. The game predictor and its history model are
 * chosen at bind time by PvpAuthorityDecider: either the server-authoritative pair or the
 * null-object pair.
 */
using BravoNor.Application;
using BravoNor.Core;
using BravoNor.Core.AI;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public class LocalPvPGameContext : GameContext
	{
        public LocalPvPGameContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup)
        {
        }

		protected override void mapBindings ()
		{
			// Base bindings go first; every Bind call below adds PvP bindings on top of them.
			base.mapBindings ();
			var mapper = new PvPGameContextMapper (this);
			mapper.MapCommonBindings ();
            mapper.MapRegularGameInitializationBindings ();
			injectionBinder.Bind<GameStateUpdateHandler> ().To<UnityGameStateUpdateHandler> ().ToSingleton ();
			injectionBinder.Bind<GamePredictorHistoryProcessor> ().ToSingleton();
			injectionBinder.Bind<GamePredictorHistoryProcessorMap>().To<GamePredictorHistoryProcessorMap>();
			injectionBinder.Bind<PvpGameInitSuccessSignal>().ToSingleton();
			injectionBinder.Bind<PvpGameInitFailureSignal>().ToSingleton();
			injectionBinder.Bind<SimulatedGameSpawner>().ToSingleton();
			injectionBinder.Bind<DefaultRngProvider>().To<DefaultRngProvider>();
			BindGamePredictor();
			PvpClientBinder.BindDependencies(injectionBinder.injector);
            PvpServerCommunicationBinder.BindDependencies(injectionBinder.injector);
		}

		void BindGamePredictor()
		{
			// This is resolved while bindings are still being made, so PvpAuthorityDecider must
			// already be bound by the calls above in mapBindings.
			var authorityDecider = injectionBinder.GetInstance<PvpAuthorityDecider>();
			var gamePredictorBinding = injectionBinder.Bind<GamePredictor>().ToSingleton();
			
			if (authorityDecider.IsUsingPvpServerAuthority())
			{
				gamePredictorBinding.To<ServerAuthoritativeGamePredictor>();
				injectionBinder.Bind<GamePredictionHistoryModel>().To<DefaultGamePredictionHistoryModel>().ToSingleton();
			}
			else
			{
				// Without server authority, the predictor and the history model both get their
				// null-object types, each bound by its own static helper.
				NullGamePredictor.BindTo(gamePredictorBinding);
				NullGamePredictionHistoryModel.BindTo(injectionBinder);
			}
		}
	}
}
