/*
 * Instantiates the game UI prefab as a GameView, passing the injected context view object to the
 * instantiator.
 */
namespace BravoNor.Game {

	using UnityEngine;
	using BravoNor.Application;

	using strange.extensions.injector.api;

	public class InitializeGameViewCommand : TimedCommand {

		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
		public GameObject ContextView { private get; set; }

		[Inject]
		public ResourceInstantiator ResInstantiator { private get; set; }

		public const string GAME_UI_PREFAB_PATH = "Prefabs/UI/Game/GameUI";

		protected override void OnExecute() {

			// The generic argument selects the GameView component the instantiator works with on
			// the prefab.
			ResInstantiator.InstantiatePrefab<GameView>(GAME_UI_PREFAB_PATH, ContextView);
		}
	}
}
