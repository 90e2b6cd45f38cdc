using System.Linq;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BravoNor.AutomationServer
{
    /// <summary>
    /// Finds what automation requests act on: the running match's context, the application's root
    /// object and the screen point of a request's coordinates.
    /// </summary>
    public static class AutomationGameObjectUtils
    {
        /// <summary>
        /// The most recently started context in the scene other than the application's first
        /// context, or null when only the application context runs.
        /// </summary>
        public static BaseContext GetBaseContext()
        {
            BaseContext found = null;
            foreach (ContextView contextView in Object.FindObjectsOfType<ContextView>())
            {
                BaseContext context = contextView.context as BaseContext;
                if (context != null && context != Context.firstContext)
                {
                    found = context;
                }
            }
            return found;
        }

        /// <summary>
        /// The first root object of the scene (the application root), or null in an empty scene.
        /// </summary>
        public static GameObject GetFirstGameObject()
        {
            return SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault();
        }

        /// <summary>
        /// With no render info the coordinates are already a screen point. Otherwise renderInfo
        /// names the camera that renders the object, and the world point is projected through it;
        /// null when no such camera exists.
        /// </summary>
        public static Vector2? GetPoint(string renderInfo, float x, float y, float z)
        {
            if (string.IsNullOrEmpty(renderInfo))
            {
                return new Vector2(x, y);
            }
            Camera camera = Camera.allCameras.FirstOrDefault(c => c.name == renderInfo);
            if (camera == null)
            {
                return null;
            }
            Vector3 screenPoint = camera.WorldToScreenPoint(new Vector3(x, y, z));
            return new Vector2(screenPoint.x, screenPoint.y);
        }
    }
}
