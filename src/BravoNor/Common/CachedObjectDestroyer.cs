/*
 * Destroys a Unity object, then asks the cache to uncache the resource path given at construction,
 * so each destroy also releases that path.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class CachedObjectDestroyer : ObjectLifecycleManager
    {
        private readonly string ResourcePath;
        private readonly ResourceCache Cache;

        public CachedObjectDestroyer(string resourcePath, ResourceCache cache)
        {
            ResourcePath = resourcePath;
            Cache = cache;
        }

        public void Destroy(Object obj)
        {
            Object.Destroy(obj);
            Cache.UncacheResource(ResourcePath);
        }
    }
}
