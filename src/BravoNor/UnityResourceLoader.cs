/*
 * Loads assets from Unity Resources, either synchronously or through a coroutine scheduled on the
 * AsyncScheduler, and logs the elapsed time at debug level. An async load returns a request
 * object. Cancelling it stops the callback from being invoked but does not stop Unity's load.
 * LoadPrefab and the two-type LoadResource build on the synchronous load.
 */
using System;
using System.Collections;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor
{
	public class UnityResourceLoader : ResourceLoader
	{
		[Inject]
		public AsyncScheduler Scheduler { private get; set; }

		[Inject]
		public DebugConfig DebugConfig { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		private ResourceLoadRequest CreateResourceLoadRequest()
		{
			return new UnityResourceLoadRequest();
		}

		public T LoadResource<T>(string resourcePath) where T : UnityEngine.Object
		{
			float startTime = Time.realtimeSinceStartup;
			T result = Resources.Load<T>(resourcePath);
			float elapsedTime = Time.realtimeSinceStartup - startTime;
			// The message is built in a delegate, so the string is only formatted if the logger
			// uses it.
			Logger.LogDebug("RESOURCE_LOADING", delegate
			{
				return $"It took {elapsedTime.ToString("0.0000")} seconds to synchronously load {resourcePath} from Resources.";
			});
			return result;
		}

		public ResourceLoadRequest LoadResourceAsync<T>(string resourcePath, Action<T> onResourceLoaded) where T : UnityEngine.Object
		{
			ResourceLoadRequest resourceLoadRequest = CreateResourceLoadRequest();
			// The request exists before the coroutine runs, so a caller can cancel it before the
			// load finishes.
			Scheduler.ScheduleCoroutine(LoadResourceAsyncCoroutine(resourcePath, onResourceLoaded, resourceLoadRequest));
			return resourceLoadRequest;
		}

		private IEnumerator LoadResourceAsyncCoroutine<T>(string resourcePath, Action<T> onResourceLoaded, ResourceLoadRequest resourceLoadRequest) where T : UnityEngine.Object
		{
			float startTime = Time.realtimeSinceStartup;
			ResourceRequest request = Resources.LoadAsync<T>(resourcePath);
			yield return request;
			// A positive debug delay postpones the callback and is included in the logged elapsed
			// time.
			if (DebugConfig.AsyncLoadingDelayAmount > 0f)
			{
				yield return new WaitForSeconds(DebugConfig.AsyncLoadingDelayAmount);
			}
			float elapsedTime = Time.realtimeSinceStartup - startTime;
			Logger.LogDebug("RESOURCE_LOADING", delegate
			{
				return $"It took {elapsedTime.ToString("0.0000")} seconds to asynchronously load {resourcePath} from Resources.";
			});
			// Cancellation is checked only after the load and any delay. A cancelled request gets
			// no callback at all.
			if (!resourceLoadRequest.IsCanceled())
			{
				// A missing asset, or one that isn't a T, reaches the callback as null.
				T obj = request.asset as T;
				onResourceLoaded(obj);
			}
		}

		public I LoadResource<T, I>(string resourcePath) where T : UnityEngine.Object, I where I : class
		{
			T val = LoadResource<T>(resourcePath);
			// T derives from I, so the result is null only when the load itself returned null.
			return val as I;
		}

		public T LoadPrefab<T>(string prefabPath) where T : class
		{
			GameObject gameObject = LoadResource<GameObject>(prefabPath);
			if (null == gameObject)
			{
				return null;
			}
			// A prefab without a component of type T also gives null.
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
