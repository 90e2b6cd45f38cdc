using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Loads one asset for a card view from its path, falling back to the backup path when the
    /// main one fails. The owner sets the loaders and the parent object before Start; the
    /// complete signal fires once, after the asset is ready or both paths have failed.
    /// </summary>
    public abstract class LoadAssetTask
    {
        public readonly Signal<LoadAssetTask> CompleteSignal = new Signal<LoadAssetTask>();

        public GameObject ParentGameObject;
        public GameObjectInstantiator GameObjectInstantiator;
        public ResourceCache ResourceCache;
        public ResourceLoader ResourceLoader;

        protected readonly string Path;
        protected readonly string BackupPath;

        private string LoadedPath;
        private bool LoadComplete;
        private bool Canceled;
        private ResourceLoadRequest PendingRequest;

        protected LoadAssetTask(string path, string backupPath)
        {
            Path = path;
            BackupPath = backupPath;
        }

        public void Start()
        {
            PendingRequest = Load(Path);
        }

        public bool IsLoadComplete()
        {
            return LoadComplete;
        }

        public string GetLoadedPrefabPath()
        {
            return LoadedPath;
        }

        public void Cancel()
        {
            Canceled = true;
            if (PendingRequest != null)
            {
                PendingRequest.Cancel();
            }
        }

        /// <summary>
        /// Starts loading the path and answers through HandleLoaded.
        /// </summary>
        protected abstract ResourceLoadRequest Load(string path);

        /// <summary>
        /// Called by the subclass when a path has loaded (or failed); a failed main path tries the
        /// backup path before the task completes without an asset.
        /// </summary>
        protected void HandleLoaded(string path, bool success)
        {
            if (Canceled)
            {
                return;
            }
            if (!success && path == Path && !string.IsNullOrEmpty(BackupPath))
            {
                PendingRequest = Load(BackupPath);
                return;
            }
            PendingRequest = null;
            if (success)
            {
                LoadedPath = path;
                HandleAssetLoaded(path);
            }
            LoadComplete = true;
            CompleteSignal.Dispatch(this);
        }

        protected abstract void HandleAssetLoaded(string path);
    }
}
