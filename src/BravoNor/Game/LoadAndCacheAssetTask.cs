using BravoNor.Common;

namespace BravoNor.Game
{
    /// <summary>
    /// Puts the asset of type T in the resource cache; the subclass reads it from the cache.
    /// </summary>
    public abstract class LoadAndCacheAssetTask<T> : LoadAssetTask where T : UnityEngine.Object
    {
        protected LoadAndCacheAssetTask(string path, string backupPath) : base(path, backupPath)
        {
        }

        protected override ResourceLoadRequest Load(string path)
        {
            return ResourceCache.CacheResource<T>(path, HandleLoaded);
        }

        protected override void HandleAssetLoaded(string path)
        {
            HandleAssetCached(path);
        }

        protected abstract void HandleAssetCached(string path);
    }
}
