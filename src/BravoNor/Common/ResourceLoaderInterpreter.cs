/*
 * Maps identifiers that may be full paths onto ResourceLoader calls. It cuts everything up to the
 * last "Resources" in the identifier and reports success as a bool, with the result in an out
 * parameter.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace BravoNor.Common
{
    public class ResourceLoaderInterpreter : IdInterpreter
    {
        private readonly ResourceLoader ResourceLoader;

        public ResourceLoaderInterpreter(ResourceLoader resLoader)
        {
            ResourceLoader = resLoader;
        }

        private string TrimResourcesFrom(string identifier)
        {
            // The match is the last occurrence, case-insensitive. For example,
            // "Assets/Resources/UI/Resources/Icon" becomes "/Icon", keeping the leading slash.
            // Identifiers without the word are returned unchanged.
            int resourcesIndex = identifier.LastIndexOf("Resources", StringComparison.InvariantCultureIgnoreCase);
            if (resourcesIndex == -1)
            {
                return identifier;
            }
            return identifier.Remove(0, resourcesIndex + "Resources".Length);
        }

        public bool LoadResource<T>(string identifier, out T loadedResource) where T : UnityEngine.Object
        {
            loadedResource = ResourceLoader.LoadResource<T>(TrimResourcesFrom(identifier));
            // False here only means the loader returned null for the trimmed path.
            return loadedResource != null;
        }

        public bool LoadResourceAsync<T>(string identifier, Action<T> onResourceLoaded,
            out ResourceLoadRequest pendingRequest) where T : UnityEngine.Object
        {
            pendingRequest = ResourceLoader.LoadResourceAsync<T>(TrimResourcesFrom(identifier), onResourceLoaded);
            // True only means a request object was returned. The asset itself arrives later
            // through onResourceLoaded.
            return pendingRequest != null;
        }

        public bool LoadPrefab<T>(string identifier, out T loadedResource) where T : class
        {
            loadedResource = ResourceLoader.LoadPrefab<T>(TrimResourcesFrom(identifier));
            return loadedResource != null;
        }

        public void UnloadAsset(string identifier)
        {
            //Resource Tracking system will unload properly
        }
    }
}
