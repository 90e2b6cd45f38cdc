using BravoNor.Multiplayer.Networking;
using BravoNor.Network;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Game {

	/// <summary>
	/// Local PvE context whose app services are cross-context so a test context can share the game.
	/// </summary>
	public class LocalPveGameTestContext : GameContext {
		public LocalPveGameTestContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup) {
		}

		protected override void mapBindings() {
			base.mapBindings();
			PvEGameContextMapper mapper = new PvEGameContextMapper(this);
			mapper.MapCommonBindings();

			// These things would normally be bound in GameModelMapper, but we
			// instead want to make them cross-context so that the game instance
			// can be shared with the TestContext.
			MapAppBindings();
			NullGamePredictor.BindTo(injectionBinder);
			NullGamePredictionHistoryModel.BindTo(injectionBinder);

			// Test initialization bindings are mapped last, after the app and null bindings.
			mapper.MapTestGameInitializationBindings();
		}

		private void MapAppBindings() {
			injectionBinder.Bind<BravoNor.Common.TextFileLoader>().To<BravoNor.Common.FileSystemTextFileLoader>().CrossContext();
			// Binds the existing SoundManager instance rather than a new one.
			injectionBinder.Bind<SoundManagerInterface>().To(SoundManager.GetInstance()).CrossContext();
		}
	}
}
