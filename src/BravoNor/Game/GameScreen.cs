/*
 * Loads the game prefab, keeps its BaseGameRoot, and drives game start and teardown from the
 * screen lifecycle. StartWaitingForView subscribes to GameReadySignal so view readiness reports
 * the screen ready. OnScreenLoaded arms a one-shot start that OnScreenFullyShown fires on the root
 * after dropping that listener. OnDestroy notifies the root, unloads levels and clears the
 * resource cache.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
	public class GameScreen : PrefabListLoadableScreen
	{
		bool NeedsToStartGame;
		BaseGameRoot GameRoot;

		public GameScreen ()
		{
			EnableTouchScript = true;
		}

		[Inject]
		public GameReadySignal ReadySignal { private get; set; }

		[Inject]
		public LevelLoader LevelLoader { private get; set; }

        [Inject]
        public ResourceCache ResourceCache { private get; set; }

		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			var gameRoot = instantiatedObject.GetComponent<BaseGameRoot>();

			// Only an instantiated prefab with a BaseGameRoot is kept; other prefabs are ignored,
			// and a later root replaces an earlier one.
			if (null != gameRoot)
			{
				GameRoot = gameRoot;
			}
		}

		public void StartWaitingForView()
		{
			ReadySignal.AddListener(HandleViewReady);
		}

		void HandleViewReady()
		{
			SendScreenReadyNotification();
		}

		public override void OnScreenLoaded()
		{
			NeedsToStartGame = true;
		}

		public override void OnScreenFullyShown()
		{
            ReadySignal.RemoveListener(HandleViewReady);

			// The flag makes the start signal fire once per load, even if the screen becomes fully
			// shown again.
			if (NeedsToStartGame)
			{
				GameRoot.SendStartGameSignal();
				NeedsToStartGame = false;
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

            if (null != GameRoot)
            {
                GameRoot.SendGameRemovedSignal();
            }

            LevelLoader.UnloadAllLevels();

            ResourceCache.Clear();
		}
	}
}
