/*
 * Serves assets from an in-memory dictionary filled through AddResource, behind the ResourceLoader
 * API. Synchronous loads look up the key and cast it to the requested type. Async loads run as a
 * coroutine on the host MonoBehaviour, wait one frame, check for cancellation, and then call the
 * callback, so the callback is never invoked synchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Utilities
{
	//Use this to load hard coded resources rather than loading resources from asset bundles
	public class HardCodedResourceLoader : ResourceLoader
	{
		private readonly MonoBehaviour CoroutineHost;
		
		private readonly Dictionary<string, UnityEngine.Object> ResourceMap = new Dictionary<string, UnityEngine.Object>();
		
		public HardCodedResourceLoader(MonoBehaviour coroutineHost)
		{
			CoroutineHost = coroutineHost;
		}

		public void AddResource(string resourcePath, UnityEngine.Object resource)
		{
			// A second add under the same path replaces the first.
			ResourceMap[resourcePath] = resource;
		}

		public T LoadResource<T>(string resourcePath) where T : UnityEngine.Object
		{
			if (!ResourceMap.ContainsKey(resourcePath)) return null;
			// Returns null both for a missing path and for a stored object that is not a T.
			return ResourceMap[resourcePath] as T;
		}

		public ResourceLoadRequest LoadResourceAsync<T>(string resourcePath, Action<T> onResourceLoaded) where T : UnityEngine.Object
		{
			var resourceLoadRequest = new UnityResourceLoadRequest();
			CoroutineHost.StartCoroutine(LoadResourceAsyncCoroutine(resourcePath, onResourceLoaded, resourceLoadRequest));	
			// The request is returned before the coroutine resumes, so the caller can cancel it
			// within the same frame.
			return resourceLoadRequest;
		}

		private IEnumerator LoadResourceAsyncCoroutine<T>(string resourcePath, Action<T> onResourceLoaded, ResourceLoadRequest resourceLoadRequest) where T : UnityEngine.Object
		{
			// Waits one frame so that async callers always get their callback later, as they would
			// with a real load.
			yield return null;
			// A cancelled request gets no callback at all, not even a null one.
			if (resourceLoadRequest.IsCanceled()) yield break;

			if (!ResourceMap.ContainsKey(resourcePath))
			{
				onResourceLoaded(null);
			}
			else
			{
				var loadedResource = ResourceMap[resourcePath] as T;
				onResourceLoaded(loadedResource);
			}
		}

		public I LoadResource<T, I>(string resourcePath) where T : UnityEngine.Object, I where I : class
		{
			var interfaceResource = LoadResource<T>(resourcePath);
			return interfaceResource as I;
		}

		public T LoadPrefab<T>(string prefabPath) where T : class
		{
			var gameObject = LoadResource<UnityEngine.GameObject>(prefabPath);
			if (null == gameObject) return null;
			// A missing prefab gives null; otherwise the result is the component found on the root
			// object.
			return gameObject.GetComponent<T>();
		}

		public AsyncOperation UnloadUnusedAssets()
		{
			return Resources.UnloadUnusedAssets();
		}

		public void UnloadAsset(string resourcePath)
		{
		}
	}
}
