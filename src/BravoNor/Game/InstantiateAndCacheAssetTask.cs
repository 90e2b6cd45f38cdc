using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// Caches a view prefab and makes an instance of it under the parent object.
    /// </summary>
    public abstract class InstantiateAndCacheAssetTask<T> : LoadAssetTask where T : View
    {
        protected T Asset;

        protected InstantiateAndCacheAssetTask(string path, string backupPath) : base(path, backupPath)
        {
        }

        protected override ResourceLoadRequest Load(string path)
        {
            return ResourceCache.CacheResource(path, HandleLoaded);
        }

        protected override void HandleAssetLoaded(string path)
        {
            Asset = ResourceCache.GetInstance<T>(path, GameObjectInstantiator, ParentGameObject);
        }
    }
}
