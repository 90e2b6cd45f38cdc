/*
 * Returns a component of type T on the GameObject, adding one only when none is found, so repeated
 * calls reuse the same component.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
    public static class GameObjectExtensions
    {
        public static T GetOrAddComponent<T>(this GameObject go) where T : MonoBehaviour
        {
            var component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }
    }
}
