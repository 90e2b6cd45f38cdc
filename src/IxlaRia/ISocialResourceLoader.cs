/*
 * Loading contract handed to IResourceLoader.SetSocialResourceLoader: sync and async resource
 * loads plus prefab instantiation.
 */
using System;
using UnityEngine;

namespace IxlaRia
{
    public interface ISocialResourceLoader
    {
        UnityEngine.Object LoadResource(string resourcePath);
        void LoadResourceAsync(string resourcePath, Action<UnityEngine.Object> onResourceLoaded);
        GameObject InstantiatePrefab(GameObject templatePrefab);
    }
}
