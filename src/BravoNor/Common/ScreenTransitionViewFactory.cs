/*
 * Keeps the transition views by key. MapDefaultTransitions instantiates the default views under
 * the context view up front. Specialized views only record a prefab path and the screens that use
 * it. LoadSpecializedTransitions instantiates such a view when one of those screens is about to
 * show, and UnloadSpecializedTransitions destroys it once the flow moves to a screen that does not
 * share it. GetView answers any key that has no loaded view with one shared synchronous view.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Common
{
	public class ScreenTransitionViewFactory
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject ContextView { private get; set; }

		[Inject]
		public ResourceInstantiator ResourceLoader { private get; set; }

		[Inject]
		public ObjectLifecycleManager ResourceDestroyer { private get; set; }

		private readonly Dictionary<string, ScreenTransitionView> ViewMap = new Dictionary<string, ScreenTransitionView>();
		private readonly Dictionary<string, string> SpecializedViewMap = new Dictionary<string, string>(); // Maps transition key to prefab path
		private readonly Dictionary<string, string> SpecializedTransitionMap = new Dictionary<string, string>(); // Maps screen name to transition key
		/// <summary>
		/// Fallback returned by GetView for unknown or unloaded keys, including the empty key from
		/// an unmatched transition config.
		/// </summary>
		private readonly ScreenTransitionView SynchronousScreenTransitionView = new SynchronousScreenTransitionView();

		/// <summary>
		/// Six screen names map to the versus view here, but its prefab is not instantiated yet.
		/// </summary>
		public void MapDefaultTransitions()
		{
			MapView(ScreenTransitionType.FADE_TO_BLACK, "Bootstrap/DefaultScreenTransition");
			MapView(ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER, "Bootstrap/ScreenTransitionWithLoader");
			MapView(ScreenTransitionType.NETWORK_SPINNER, "Bootstrap/NetworkSpinnerScreenTransition");

			MapSpecializedView(ScreenTransitionType.VERSUS_SCREEN, "Prefabs/UI/VersusScreen");
			MapSpecializedTransitions("PlantProgression", ScreenTransitionType.VERSUS_SCREEN);
			MapSpecializedTransitions("ZombieProgression", ScreenTransitionType.VERSUS_SCREEN);
			MapSpecializedTransitions("DailyBattle", ScreenTransitionType.VERSUS_SCREEN);
			MapSpecializedTransitions("ProgressionNarrative", ScreenTransitionType.VERSUS_SCREEN);
			MapSpecializedTransitions("PvpModeSelect", ScreenTransitionType.VERSUS_SCREEN);
			MapSpecializedTransitions("ChallengeHoldingTank", ScreenTransitionType.VERSUS_SCREEN);
		}

		/// <summary>
		/// Instantiates the prefab under ContextView and stores its ScreenTransitionView component,
		/// replacing any earlier entry under the same key.
		/// </summary>
		private void MapView(string key, string prefab)
		{
			GameObject instantiation = ResourceLoader.InstantiatePrefabWithoutContextAdd(prefab, ContextView);
			ViewMap[key] = instantiation.GetComponent<ScreenTransitionView>();
		}

		private void MapSpecializedView(string key, string prefab)
		{
			SpecializedViewMap[key] = prefab;
		}

		private void MapSpecializedTransitions(string screenName, string transitionKey)
		{
			SpecializedTransitionMap[screenName] = transitionKey;
		}

		public ScreenTransitionView GetView(string type)
		{
			ViewMap.TryGetValue(type, out ScreenTransitionView view);
			return view ?? SynchronousScreenTransitionView;
		}

		/// <summary>
		/// Example: "DailyBattle" resolves to VERSUS_SCREEN and then to its prefab, which is
		/// instantiated only if ViewMap lacks it. Unmapped names return with no effect.
		/// </summary>
		public void LoadSpecializedTransitions(string screenName)
		{
			SpecializedTransitionMap.TryGetValue(screenName, out string key);
			if (string.IsNullOrEmpty(key))
				return;

			SpecializedViewMap.TryGetValue(key, out string prefab);
			if (string.IsNullOrEmpty(prefab))
				return;

			ViewMap.TryGetValue(key, out ScreenTransitionView view);
			if (view == null)
			{
				MapView(key, prefab);
			}
		}

		/// <summary>
		/// Example: leaving "PlantProgression" for "ZombieProgression" keeps the versus view, since
		/// both share its key. Leaving it for an unmapped screen destroys the view, drops it from
		/// ViewMap and waits for unused assets to unload.
		/// </summary>
		public virtual IEnumerator UnloadSpecializedTransitions(string currentScreenName, string nextScreenName)
		{
			SpecializedTransitionMap.TryGetValue(currentScreenName, out string transitionToUnload);
			if (string.IsNullOrEmpty(transitionToUnload))
				yield break;

			SpecializedTransitionMap.TryGetValue(nextScreenName, out string transitionForNextScreen);
			ViewMap.TryGetValue(transitionToUnload, out ScreenTransitionView view);

			if (view == null || transitionForNextScreen == transitionToUnload)
				yield break;

			MonoBehaviour viewToBeUnloaded = (MonoBehaviour)view;
			ResourceDestroyer.Destroy(viewToBeUnloaded.gameObject);
			ViewMap.Remove(transitionToUnload);
			yield return ResourceLoader.UnloadUnusedAssets();
		}
	}
}
