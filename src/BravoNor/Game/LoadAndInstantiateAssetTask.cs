using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Loads a prefab without caching it and makes an instance of it under the parent object,
    /// outside the injection context; Asset is the instance's T component.
    /// </summary>
    public abstract class LoadAndInstantiateAssetTask<T> : LoadAssetTask where T : Component
    {
        protected T Asset;
        private GameObject LoadedPrefab;

        protected LoadAndInstantiateAssetTask(string path, string backupPath) : base(path, backupPath)
        {
        }

        protected override ResourceLoadRequest Load(string path)
        {
            return ResourceLoader.LoadResourceAsync<GameObject>(path, prefab =>
            {
                LoadedPrefab = prefab;
                HandleLoaded(path, prefab != null);
            });
        }

        protected override void HandleAssetLoaded(string path)
        {
            var instance = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(LoadedPrefab, ParentGameObject);
            Asset = instance.GetComponent<T>();
        }
    }
}
