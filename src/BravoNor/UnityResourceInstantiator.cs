/*
 * Implements the instantiator and resource loader interfaces by delegating to the injected Loader
 * and Instantiator. The prefab and path overloads add null guards. Path-based instantiation first
 * checks that the loaded prefab has the view component T, and returns null instead of
 * instantiating when it doesn't.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor
{
	public class UnityResourceInstantiator : GameObjectInstantiator, ResourceInstantiator, ResourceLoader
	{
		[Inject]
		public ResourceLoader Loader { private get; set; }

		[Inject]
		public GameObjectInstantiator Instantiator { private get; set; }

		public GameObject InstantiatePrefabWithoutContextAdd(GameObject prefab, GameObject parent = null)
		{
			// Unity's overloaded == also treats destroyed objects as null, so those return null
			// without reaching the Instantiator.
			if (null == prefab)
			{
				return null;
			}
			return Instantiator.InstantiatePrefabWithoutContextAdd(prefab, parent);
		}

		/// <summary>
		/// This prefab overload passes straight through, with no null or component check.
		/// </summary>
		[Profiled]
		public I InstantiatePrefab<I, T>(GameObject prefabObject, GameObject parent = null) where I : class where T : View, I
		{
			return Instantiator.InstantiatePrefab<I, T>(prefabObject, parent);
		}

		[Profiled]
		public T LoadResource<T>(string resourcePath) where T : UnityEngine.Object
		{
			return Loader.LoadResource<T>(resourcePath);
		}

		public ResourceLoadRequest LoadResourceAsync<T>(string resourcePath, Action<T> onResourceLoaded) where T : UnityEngine.Object
		{
			return Loader.LoadResourceAsync(resourcePath, onResourceLoaded);
		}

		[Profiled]
		public I LoadResource<T, I>(string resourcePath) where T : UnityEngine.Object, I where I : class
		{
			return Loader.LoadResource<T, I>(resourcePath);
		}

		public T LoadPrefab<T>(string prefabPath) where T : class
		{
			return Loader.LoadPrefab<T>(prefabPath);
		}

		public AsyncOperation UnloadUnusedAssets()
		{
			return Loader.UnloadUnusedAssets();
		}

		public void UnloadAsset(string resourcePath)
		{
		}

		public GameObject InstantiatePrefabWithoutContextAdd(string prefabPath, GameObject parent = null)
		{
			// A null or empty path returns null before any load is tried.
			if (string.IsNullOrEmpty(prefabPath))
			{
				return null;
			}
			GameObject gameObject = LoadResource<GameObject>(prefabPath);
			if (null == gameObject)
			{
				return null;
			}
			return Instantiator.InstantiatePrefabWithoutContextAdd(gameObject, parent);
		}

		[Profiled]
		public T InstantiatePrefab<T>(string prefabPath, GameObject parent = null) where T : View
		{
			// T serves as both the returned interface type and the concrete view type.
			return InstantiatePrefab<T, T>(prefabPath, parent);
		}

		public ResourceLoadRequest InstantiatePrefabAsync<T>(string prefabPath, Action<T> onPrefabInstantiated, GameObject parent = null) where T : View
		{
			return InstantiatePrefabAsync<T, T>(prefabPath, onPrefabInstantiated, parent);
		}

		[Profiled]
		public I InstantiatePrefab<I, T>(string prefabPath, GameObject parent = null) where I : class where T : View, I
		{
			// Loads synchronously; null is returned when nothing exists at the path or, as in the
			// async load, when the prefab has no T.
			GameObject gameObject = LoadResource<GameObject>(prefabPath);
			if (null == gameObject || gameObject.GetComponent<T>() == null)
			{
				return null;
			}
			return Instantiator.InstantiatePrefab<I, T>(gameObject, parent);
		}

		public ResourceLoadRequest InstantiatePrefabAsync<I, T>(string prefabPath, Action<I> onPrefabInstantiated, GameObject parent = null) where I : class where T : View, I
		{
			// The callback receives null, rather than being skipped, when the loaded asset is
			// missing or has no T. The parent is captured here for when the load finishes.
			Action<GameObject> onResourceLoaded = delegate(GameObject gameObj)
			{
				if (gameObj != null && gameObj.GetComponent<T>() != null)
				{
					I obj = Instantiator.InstantiatePrefab<I, T>(gameObj, parent);
					onPrefabInstantiated(obj);
				}
				else
				{
					onPrefabInstantiated(null);
				}
			};
			// The loader's request is returned, so a caller can cancel the pending load.
			return Loader.LoadResourceAsync(prefabPath, onResourceLoaded);
		}
	}
}
