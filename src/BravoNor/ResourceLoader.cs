/*
 * Loads resources by path, either synchronously or with a callback, offers a typed load returning
 * interface I, and unloads single assets or all unused ones.
 */
using System;
using UnityEngine;

namespace BravoNor
{
	public interface ResourceLoader
	{
		T LoadResource<T>(string resourcePath) where  T : UnityEngine.Object;

		ResourceLoadRequest LoadResourceAsync<T>(string resourcePath, Action<T> onResourceLoaded)
			where T : UnityEngine.Object;

		I LoadResource<T, I>(string resourcePath) where  T : UnityEngine.Object, I where I : class;

		T LoadPrefab<T>(string prefabPath) where T : class;

		AsyncOperation UnloadUnusedAssets();

		void UnloadAsset(string resourcePath);
	}
}
