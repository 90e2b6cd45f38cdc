/*
 * Keeps one CachedResourceState per path and starts a single asynchronous load for it through
 * ResourceLoader. Every caller that asks for the same path while that load is pending shares the
 * load and is notified through the state's signal. CacheResource calls back at once and returns
 * null when the path is already loaded or has failed before. Otherwise it registers the callback
 * and returns a CacheRequest that can detach it. GetCachedResource hands out only loaded resources
 * and increments ResourceTracker's count for the path on each call. UncacheResource decrements
 * that count and drops the entry at zero or below, while Clear drops every entry without touching
 * the tracker.
 */
using BravoNor.Engine;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Common
{
    public class HeroesResourceCache : ResourceCache
    {
        /// <summary>
        /// Shared record for one path: pending while ResourceLoadRequest is set, then either
        /// holding CachedResource or marked invalid.
        /// </summary>
        private class CachedResourceState
        {
            // Whether the resource failed to load.
            public bool ResourceRequestInvalid = false;

            // The loaded resource.
            public UnityEngine.Object CachedResource;

            // The resource loading request.
            public ResourceLoadRequest ResourceLoadRequest;

            // Signal fired when the resource has finished loading.
            public Signal<string, bool> OnCachedSignal = new Signal<string, bool>();

            /// <summary>
            /// Runs from the loader callback; a null resource marks the path invalid, so later
            /// CacheResource calls report failure at once instead of loading again.
            /// </summary>
            public void OnResourceLoaded(string path, UnityEngine.Object resource)
            {
                CachedResource = resource;
                ResourceRequestInvalid = resource == null;
                ResourceLoadRequest = null;

                // Fires off 'resource loaded' signals
                OnCachedSignal.Dispatch(path, !ResourceRequestInvalid);
                // Nulling the signal drops every listener after the single dispatch;
                // CacheRequest.Cancel's null-conditional then skips removal for a finished load.
                OnCachedSignal = null;
            }
        }

        /// <summary>
        /// Handle for one caller's interest; cancelling detaches only that caller's callback, and
        /// the shared load keeps running for the others.
        /// </summary>
        private class CacheRequest : ResourceLoadRequest
        {
            private readonly CachedResourceState CachedResourceState;
            private readonly Action<string, bool> OnCachedCallback;
            private bool Canceled = false;

            public CacheRequest(CachedResourceState state, Action<string, bool> onCached)
            {
                CachedResourceState = state;
                OnCachedCallback = onCached;
            }

            public void Cancel()
            {
                // The flag makes repeated Cancel calls no-ops.
                if (!Canceled)
                {
                    Canceled = true;
                    CachedResourceState.OnCachedSignal?.RemoveListener(OnCachedCallback);
                }
            }

            public bool IsCanceled()
            {
                return Canceled;
            }
        }

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public ResourceTracker ResourceTracker { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        // Maps path to CachedResourceState
        private readonly Dictionary<string, CachedResourceState> ResourceCache = new Dictionary<string, CachedResourceState>();

        /// <summary>
        /// UnityEngine.Object's overloaded != also treats a destroyed object as null, so a
        /// destroyed resource counts as not cached; pending or failed entries also return false.
        /// </summary>
        private bool HasCachedResource(string path)
        {
            return ResourceCache.ContainsKey(path) && ResourceCache[path].CachedResource != null;
        }

        public ResourceLoadRequest CacheResource(string path, Action<string, bool> onCached)
        {
            return CacheResource<UnityEngine.Object>(path, onCached);
        }

        /// <summary>
        /// Example: the first call for a path creates its state, subscribes the callback and starts
        /// the load; a second call before completion only subscribes, because ResourceLoadRequest
        /// is already set; on completion both callbacks get (path, true).
        /// </summary>
        public ResourceLoadRequest CacheResource<T>(string path, Action<string, bool> onCached) where T : UnityEngine.Object
        {
            if (HasCachedResource(path))
            {
                // The callback runs synchronously here and null is returned, so callers must
                // accept a null request.
                onCached(path, true);
                return null;
            }

            CachedResourceState state;
            if (ResourceCache.ContainsKey(path))
            {
                state = ResourceCache[path];
            }
            else
            {
                var newState = new CachedResourceState();
                ResourceCache[path] = newState;
                state = newState;
            }

            // A failed path stays failed until UncacheResource or Clear removes its entry.
            if (state.ResourceRequestInvalid)
            {
                onCached(path, false);
                return null;
            }

            state.OnCachedSignal.AddListener(onCached);
            var request = new CacheRequest(state, onCached);

            if (state.ResourceLoadRequest == null)
            {
                // The lambda captures this state object, so it still receives the result even if
                // the entry has been removed from the dictionary meanwhile.
                state.ResourceLoadRequest = ResourceLoader.LoadResourceAsync<T>(path, res => state?.OnResourceLoaded(path, res));
            }

            return request;
        }

        /// <summary>
        /// Never starts a load; each successful call raises the reference count by one, which a
        /// later UncacheResource call balances.
        /// </summary>
        public UnityEngine.Object GetCachedResource(string path)
        {
            if(!HasCachedResource(path))
            {
                bool loading = ResourceCache.ContainsKey(path);
                // An entry existing means a request was made; "loaded" means that request
                // finished, whether it succeeded or failed.
                bool loaded = loading && (ResourceCache[path].CachedResource != null || ResourceCache[path].ResourceRequestInvalid);
                Logger.LogError("RESOURCE_LOADING", () => {return GetErrorMessage(path, loading, loaded); });

                return null;
            }

            ResourceTracker.IncrementReferenceCount(path);
            return ResourceCache[path].CachedResource;
        }

        /// <summary>
        /// No entry gives "not yet cached", a pending entry gives "still loading", and a finished
        /// entry that failed gives "load failed".
        /// </summary>
        private string GetErrorMessage(string path, bool loading, bool loaded)
        {
            if(!loading)
            {
                return string.Format("Resource not yet cached: {0}", path);
            }

            if(!loaded)
            {
                return string.Format("Cached resource still loading: {0}", path);
            }

            return string.Format("Cached resource load failed: {0}", path);
        }

        public T GetInstance<T>(string path, GameObjectInstantiator instantiator, GameObject parent = null) where T : strange.extensions.mediation.impl.View
        {
            // The cached resource is cast to GameObject; a null from GetCachedResource is passed
            // to the instantiator unchanged.
            return instantiator.InstantiatePrefab<T, T>((GameObject)GetCachedResource(path), parent);
        }

        /// <summary>
        /// Null or empty paths are ignored; otherwise the tracker count drops by one, e.g. from 2
        /// to 1 the entry stays, and from 1 to 0 it is removed.
        /// </summary>
        public void UncacheResource(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            int count = ResourceTracker.DecrementResourceCount(path);
            if (count <= 0)
            {
                ResourceCache.Remove(path);
            }
        }

        /// <summary>
        /// Drops all entries without changing tracker counts.
        /// </summary>
        public void Clear()
        {
            ResourceCache.Clear();
        }
    }
}
