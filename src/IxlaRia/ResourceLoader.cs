/*
 * Forwards resource loading and prefab instantiation to a replaceable backing loader. The default
 * backing loader, DefaultSocialResourceLoader, reads from Resources synchronously.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    /*
        =============================================
        |   ResourceLoader
        =============================================
    */
    // Loads and controls resources.
    public class ResourceLoader : IxlaRia.IResourceLoader
    {
        //
        //  Constructors
        //
        public ResourceLoader()
        {
            Loader = new DefaultSocialResourceLoader();
        }

        //
        //  Methods
        //
        public void SetSocialResourceLoader(IxlaRia.ISocialResourceLoader loader)
        {
            // The new loader serves all later calls, including the prefab loads made by
            // ScreenLoader.LoadView.
            Loader = loader;
        }

        public UnityEngine.Object LoadResource(string path)
        {
            return (Loader.LoadResource(path));
        }

        public UnityEngine.GameObject InstantiatePrefab(UnityEngine.GameObject templateGameObject)
        {
            return (Loader.InstantiatePrefab(templateGameObject));
        }

        public void LoadResourceAsync(string path, Action<UnityEngine.Object> onResourceLoaded)
        {
            // With the default loader this call does nothing and never invokes onResourceLoaded,
            // so callers need an async-capable loader set first.
            Loader.LoadResourceAsync(path, onResourceLoaded);
        }

        //
        // Variables
        //
        private IxlaRia.ISocialResourceLoader Loader;
    }
}
