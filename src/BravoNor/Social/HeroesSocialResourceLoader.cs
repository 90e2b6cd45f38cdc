/*
 * Serves the social library's resource loads through the game's ResourceLoader, caching each
 * loaded object by path so repeat loads skip the loader. Synchronous and async loads share that
 * cache. Prefab instantiation also dispatches AudioeventGeneratorInjectSignal with the new object
 * and its template's name. The file also declares DisableChatIconSignal, which
 * HeroesToasterMediator listens for.
 */
using System;
using System.Collections.Generic;
using IxlaRia;
using UnityEngine;

namespace BravoNor.Social
{
    public class HeroesSocialResourceLoader : ISocialResourceLoader
    {
        /// <summary>
        /// Keyed by path. Entries are never removed, so each loaded object stays referenced for
        /// this loader's lifetime. A null load result is cached as well and returned on later
        /// calls.
        /// </summary>
        private readonly Dictionary<string, UnityEngine.Object> LocalResourceCache = new Dictionary<string, UnityEngine.Object>();

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public SocialAudioeventGeneratorInjectSignal AudioeventGeneratorInjectSignal { private get; set; }

        [Inject]
        public GameObjectInstantiator GameObjectInstantiator { get; set; }

        public UnityEngine.Object LoadResource(string path)
        {
            if (LocalResourceCache.ContainsKey(path)) return LocalResourceCache[path];
            LocalResourceCache[path] = ResourceLoader.LoadResource<UnityEngine.Object>(path);
            return LocalResourceCache[path];
        }

        public void LoadResourceAsync(string path, Action<UnityEngine.Object> onResourceReady)
        {
            if (LocalResourceCache.ContainsKey(path))
            {
                onResourceReady(LocalResourceCache[path]);
                return;
            }
            // The cache is written only when a load finishes. Two async requests for the same
            // uncached path therefore both reach the loader, and the later completion overwrites
            // the entry.
            ResourceLoader.LoadResourceAsync<UnityEngine.Object>(path, (gobj) => HandleLoadResourceAsyncFinished(path, gobj, onResourceReady));
        }

        private void HandleLoadResourceAsyncFinished(string path, UnityEngine.Object gObj, Action<UnityEngine.Object> onComplete)
        {
                LocalResourceCache[path] = gObj;
                onComplete(gObj);
        }

        public GameObject InstantiatePrefab(GameObject templategameobject)
        {
            var gameObject = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(templategameobject);
            AudioeventGeneratorInjectSignal.Dispatch(gameObject, templategameobject.name);
            return gameObject;
        }
    }

    public class DisableChatIconSignal : strange.extensions.signal.impl.Signal
    {
    }
}
