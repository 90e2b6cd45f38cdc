/*
 * Null-tolerant activation helpers: each returns false for a null target and otherwise calls
 * SetActive and returns true. The MonoBehaviour overload activates or deactivates the component's
 * whole GameObject, not the component alone.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
    public static class GameObjectUtilities
    {
        public static bool SafeSetEnabled(this MonoBehaviour monoBehaviour, bool isActive)
        {
            if (monoBehaviour == null)
            {
                return false;
            }

            return SafeSetEnabled(monoBehaviour.gameObject, isActive);
        }

        public static bool SafeSetEnabled(this GameObject gameObject, bool isActive)
        {
            if (gameObject == null)
            {
                return false;
            }

            gameObject.SetActive(isActive);
            return true;
        }
    }
}
