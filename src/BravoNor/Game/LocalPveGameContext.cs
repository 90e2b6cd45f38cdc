/*
 * GameContext resolves the start, start-game and game-removed signals from its injection binder.
 * LocalPveGameContext maps the base bindings first, then the common and regular-game PvE bindings,
 * then binds a null game predictor and a null prediction history model.
 */
using BravoNor.Multiplayer.Networking;
using BravoNor.Network;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Game {

	public abstract class GameContext : BaseContext {
		public GameContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup) {
		}

		/// <summary>
		/// The context-started signal is the one the base context treats as its start signal.
		/// </summary>
		protected override strange.extensions.signal.impl.Signal GetStartSignal() {
			return injectionBinder.GetInstance<GameContextStartedSignal>();
		}

		public strange.extensions.signal.impl.Signal GetStartGameSignal() {
			return injectionBinder.GetInstance<StartGameSignal>();
		}

		public strange.extensions.signal.impl.Signal GetGameRemovedSignal() {
			return injectionBinder.GetInstance<GameRemovedSignal>();
		}
	}

	public class LocalPveGameContext : GameContext {
		public LocalPveGameContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup) {
		}

		protected override void mapBindings() {
			base.mapBindings();
			PvEGameContextMapper mapper = new PvEGameContextMapper(this);
			mapper.MapCommonBindings();
			mapper.MapRegularGameInitializationBindings();

			NullGamePredictor.BindTo(injectionBinder);
			NullGamePredictionHistoryModel.BindTo(injectionBinder);
		}
	}
}
