/*
 * Builds a screen from a list of prefab paths, either as a coroutine that loads them
 * asynchronously or synchronously in one call. Either way the prefabs are instantiated in list
 * order under a root object. In the coroutine path, a slot list is created in path order, each
 * load callback fills its slot and decrements RemainingPrefabLoads, and the coroutine yields each
 * frame until the count reaches zero. It then instantiates, waits one more frame, fires the loaded
 * callback and, unless WaitsForView is set, the ready callback. Both callbacks are one-shot and
 * cleared when invoked. Subclasses hook PrefabInstantiated and the screen-state methods, and
 * OnDestroy unloads the PrefabPaths entries.
 */
using BravoNor.Engine;
using BravoNor.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using BravoNor.Social;

namespace BravoNor.Common
{
    public class PrefabListLoadableScreen : LoadableScreen
    {
        /// <summary>
        /// Dispatched from OnScreenInteractive; may stay null, which is checked before dispatch.
        /// </summary>
        public Signal OnVisibleSignal;
        /// <summary>
        /// Default list returned by GetPrefabPathsToLoad; OnDestroy unloads the entries of this
        /// field.
        /// </summary>
        public readonly List<string> PrefabPaths = new List<string>();
        public Signal<string, GameObject> PrefabInstantiatedSignal;
        public string Name;
        public bool EnableTouchScript;
        public Signal OnScreenWillBeDestroyedSignal = new Signal();

        private class PathToResourcePair
        {
            public string Path;
            public GameObject Resource;
        }

        private Action ScreenLoadedAction;
        private Action ScreenReadyAction;
        /// <summary>
        /// When true, neither load method sends the ready notification; SendScreenReadyNotification
        /// must be called from elsewhere, such as a subclass reacting to its view.
        /// </summary>
        public bool WaitsForView;

        [Inject]
        public ResourceLoader Loader { protected get; set; }

        [Inject]
        public ChannelLogger Logger { protected get; set; }

        /// <summary>
        /// Count of asynchronous loads whose callbacks have not yet arrived; the coroutine polls
        /// it.
        /// </summary>
        private int RemainingPrefabLoads;

        public ScreenConfig ScreenConfig { get; set; }

        public PrefabListLoadableScreen()
        {
            ScreenConfig = new ScreenConfig();
        }

        /// <summary>
        /// Override point; the list returned here drives both the asynchronous and the blocking
        /// load.
        /// </summary>
        public virtual List<string> GetPrefabPathsToLoad()
        {
            return PrefabPaths;
        }

        /// <summary>
        /// There is no timeout: the coroutine keeps yielding until every load callback has
        /// decremented the counter.
        /// </summary>
        public IEnumerator LoadScreenAsync(ResourceInstantiator resourceInstantiator, GameObject rootObject, Action onInitialLoadCompleteCallback, Action onReadyCallback)
        {
            ScreenLoadedAction = onInitialLoadCompleteCallback;
            ScreenReadyAction = onReadyCallback;
            List<string> prefabsToLoad = GetPrefabPathsToLoad();
            // Set before any load starts, so a callback that runs immediately still decrements the
            // right count.
            RemainingPrefabLoads = prefabsToLoad.Count;
            // Slots are pre-created in list order so completion order does not matter: for paths
            // [A, B], if B finishes first the slots read [A: null, B: prefab], then [A: prefab, B:
            // prefab], and instantiation still goes A then B.
            List<PathToResourcePair> loadedPrefabs = CreatePrefabResourceStorage(prefabsToLoad);
            for (int i = 0; i < prefabsToLoad.Count; i++)
            {
                LoadAndStorePrefab(prefabsToLoad[i], loadedPrefabs);
            }
            // With an empty list the count is 0 and the loop is skipped; the screen still waits a
            // frame and sends its notifications.
            while (RemainingPrefabLoads > 0)
            {
                yield return null;
            }
            InstantiateLoadedPrefabs(resourceInstantiator, rootObject, loadedPrefabs);

            
            yield return null; // Wait for prefabs to be instantiated and all awakes finished

            SendScreenLoadedNotification();

            if (!WaitsForView)
            {
                SendScreenReadyNotification();
            }
        }

        private void LoadAndStorePrefab(string prefabPath, IList<PathToResourcePair> storage)
        {
            // A failed load delivers null, which is stored as-is and still counts as finished.
            Loader.LoadResourceAsync<GameObject>(prefabPath, (go) =>
            {
                Logger.LogVerbose("RESOURCE_LOADING", () => { return "PrefabListLoadableScreen Loaded prefab " + prefabPath + " for " + GetName(); });
                StoreResourceInOrderedDictionary(prefabPath, go, storage);
                RemainingPrefabLoads--;
            });
        }

        /// <summary>
        /// Blocking variant: loads and instantiates in one call and never invokes a loaded
        /// callback.
        /// </summary>
        public void LoadScreenBlocking(ResourceInstantiator resourceInstantiator, GameObject rootObject, Action onReadyCallback)
        {
            ScreenReadyAction = onReadyCallback;
            List<string> prefabsToLoad = GetPrefabPathsToLoad();
            LoadAndInstantiatePrefabs(resourceInstantiator, rootObject, prefabsToLoad);
            if (!WaitsForView)
            {
                SendScreenReadyNotification();
            }
        }

        /// <summary>
        /// One-shot: the action is cleared after its first call, so later calls do nothing.
        /// </summary>
        protected void SendScreenLoadedNotification()
        {
            if (ScreenLoadedAction != null)
            {
                ScreenLoadedAction();
                ScreenLoadedAction = null;
            }
        }

        protected void SendScreenReadyNotification()
        {
            if (ScreenReadyAction != null)
            {
                // Cleared before the call: a transition that completes at once shows the screen
                // fully inside this call, and a screen that sends ready again from there must not
                // restart it.
                Action screenReadyAction = ScreenReadyAction;
                ScreenReadyAction = null;
                screenReadyAction();
            }
        }

        /// <summary>
        /// A null instance or a null rootObject throws and aborts the remaining pairs.
        /// </summary>
        private void InstantiateLoadedPrefabs(ResourceInstantiator resourceInstantiator, GameObject rootObject,
            IEnumerable<PathToResourcePair> prefabPathsToLoadedObjects)
        {
            foreach (PathToResourcePair pair in prefabPathsToLoadedObjects)
            {
                if (pair == null)
                {
                    continue;
                }

                string path = pair.Path;
                GameObject obj = pair.Resource;
                GameObject instantiatedObject = resourceInstantiator.InstantiatePrefabWithoutContextAdd(obj, rootObject);
                if (null == instantiatedObject)
                {
                    throw new Exception($"PrefabListLoadableScreen.InstantiateLoadedPrefabs Unable to instantiate prefab for {path}");
                }

                if (null == rootObject)
                {
                    throw new Exception($"PrefabListLoadableScreen.InstantiateLoadedPrefabs called on screen with name {Name} without rootObject for reparenting");
                }

                // With worldPositionStays false, the prefab's local position, rotation and scale
                // are kept relative to the root rather than its world placement.
                instantiatedObject.transform.SetParent(rootObject.transform, false);
                PrefabInstantiated(path, instantiatedObject);
            }
        }

        private void LoadAndInstantiatePrefabs(ResourceInstantiator resourceInstantiator, GameObject rootObject, IEnumerable<string> prefabPaths)
        {
            List<PathToResourcePair> loadedPrefabs = new List<PathToResourcePair>();
            foreach (string prefabPath in prefabPaths)
            {
                GameObject prefabObject = resourceInstantiator.LoadResource<GameObject>(prefabPath);
                if (null == prefabObject)
                {
                    throw new Exception($"PrefabListLoadableScreen.LoadAndInstantiatePrefabs Unable to instantiate prefab for {prefabPath}");
                }
                loadedPrefabs.Add(new PathToResourcePair { Path = prefabPath, Resource = prefabObject });
            }
            InstantiateLoadedPrefabs(resourceInstantiator, rootObject, loadedPrefabs);
        }

        /// <summary>
        /// One slot per path in the same order, each with a null resource until its load completes.
        /// </summary>
        private List<PathToResourcePair> CreatePrefabResourceStorage(IEnumerable<string> prefabPaths)
        {
            List<PathToResourcePair> storage = new List<PathToResourcePair>();
            foreach(string path in prefabPaths)
            {
                storage.Add(new PathToResourcePair { Path = path, Resource = null });
            }
            return storage;
        }

        /// <summary>
        /// Every slot with a matching path is filled, so a path listed twice gets the same resource
        /// in both slots.
        /// </summary>
        private void StoreResourceInOrderedDictionary(string prefabPath, GameObject go, IList<PathToResourcePair> storage)
        {
            for (int i = 0; i < storage.Count; i++)
            {
                if(storage[i].Path==prefabPath)
                {
                    storage[i].Resource = go;
                }
            }
        }

        /// <summary>
        /// Hook run for each instantiated prefab; the base version dispatches
        /// PrefabInstantiatedSignal when it is set.
        /// </summary>
        protected virtual void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            if (PrefabInstantiatedSignal != null)
            {
                PrefabInstantiatedSignal.Dispatch(prefabPath, instantiatedObject);
            }
        }

        public virtual void OnScreenInteractive()
        {
            if (OnVisibleSignal != null)
            {
                OnVisibleSignal.Dispatch();
            }
        }

        /// <summary>
        /// Empty hooks for subclasses to override.
        /// </summary>
        public virtual void OnScreenNotInteractive()
        {
        }

        public virtual void OnScreenLoaded()
        {
        }

        public virtual void OnScreenFullyShown()
        {
        }

        /// <summary>
        /// Default: the screen always wants to be interactive.
        /// </summary>
        public virtual bool IsShouldBeInteractive()
        {
            return true;
        }

        public string GetName()
        {
            return Name;
        }

        /// <summary>
        /// The will-be-destroyed signal is dispatched before any asset is unloaded.
        /// </summary>
        public virtual void OnDestroy()
        {
            OnScreenWillBeDestroyedSignal.Dispatch();
            for (int i = 0; i < PrefabPaths.Count; ++i)
            {
                Loader.UnloadAsset(PrefabPaths[i]);
            }
        }

        public bool WantsTouchScript()
        {
            return EnableTouchScript;
        }
    }
}
