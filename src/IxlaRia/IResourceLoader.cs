/*
 * Same three loading members as ISocialResourceLoader, plus a setter that accepts such a loader;
 * async loads report through a callback.
 */
using UnityEngine;
using System;

namespace IxlaRia
{
	public interface IResourceLoader
    {
        void SetSocialResourceLoader(ISocialResourceLoader loader);
        UnityEngine.Object LoadResource(string resourcePath);
        void LoadResourceAsync(string resourcePath, Action<UnityEngine.Object> onResourceLoaded);
        GameObject InstantiatePrefab(GameObject templatePrefab);
	}
}
