using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    /*
        =============================================
        |   DefaultSocialResourceLoader
        =============================================
    */
    // The default Social system resource loader
    public class DefaultSocialResourceLoader : IxlaRia.ISocialResourceLoader
    {
        //
        //  Constructors
        //
        public DefaultSocialResourceLoader()
        {

        }

        //
        //  Methods
        //
        public UnityEngine.Object LoadResource(string path)
        {
            // Returns null when nothing exists at the path under a Resources folder.
            return (Resources.Load<UnityEngine.Object>(path));
        }

        public UnityEngine.GameObject InstantiatePrefab(UnityEngine.GameObject templateGameObject)
        {
            return (UnityEngine.Object.Instantiate(templateGameObject));
        }

        /// <summary>
        /// Does nothing; onResourceLoaded is never called.
        /// </summary>
        public void LoadResourceAsync(string path, Action<UnityEngine.Object> onResourceLoaded)
        {
            // Asynchronous loading is not supported by the default loader.
            // IxlaRia developers: You should refer to the ISocialResourceLoader documentation to see
            // the steps necessary to perform asynchronous resource loading for your project
        }
    }
}
