/*
 * Removes asset-bundle data stored under the LocalData and abgcache folders of the persistent data
 * path. The work happens only when the old manifest version file exists. A coroutine then waits
 * for Unity's caching system to be ready and clears Unity's cache. It deletes the matching
 * PlayerPrefs version keys and both folders, then cleans the custom bundle cache.
 */
using System.Collections;
using System.IO;
using BravoNor.CopernicusEvents;
using BravoNor.Game;
using BravoNor.Utilities;
using UnityEngine;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.ContentDelivery
{
    public class DeleteOldBundleTableOfContentsCommand : TimedCommand
    {
        public DeleteOldBundleTableOfContentsCommand() {}

        [Inject] public FileSystem FileSystem { private get; set; }

        private static readonly string OldManifestDir = $"{UnityEngine.Application.persistentDataPath}/LocalData/";
        private static readonly string OldManifestVersionFile = $"{OldManifestDir}manifest_version";
        private static readonly string OldCacheDir = $"{UnityEngine.Application.persistentDataPath}/abgcache/";

        [Inject] public AsyncScheduler AsyncScheduler { private get; set; }
        [Inject] public AssetBundleCacheInterface CustomCacheInterface { private get; set; }

        /// <summary>
        /// Without the old version file there is nothing to remove, so the command finishes at once
        /// without retaining.
        /// </summary>
        protected override void OnExecute()
        {
            if (!FileSystem.FileExists(OldManifestVersionFile))
            {
                return;
            }

            // Retain keeps the command alive, and its sequence waiting, until Release at the end
            // of the coroutine.
            Retain();
            AsyncScheduler.ScheduleCoroutine(WaitForCaching());
        }

        private IEnumerator WaitForCaching()
        {
            while (!Caching.ready)
            {
                yield return null;
            }

            Caching.CleanCache();
            string abgCacheDir = OldCacheDir;
            if (Directory.Exists(abgCacheDir))
            {
                string[] abgFilenames = Directory.GetFiles(abgCacheDir);
                foreach (string abgFilename in abgFilenames)
                {
                    // Deletes one key per file in the cache folder; a file named x gives the key
                    // AssetBundleGroupVersion.x. Save persists the deletions before the folder is
                    // removed.
                    PlayerPrefs.DeleteKey("AssetBundleGroupVersion." + Path.GetFileName(abgFilename));
                }
                PlayerPrefs.Save();
                Directory.Delete(abgCacheDir, true);
            }
            Directory.Delete(OldManifestDir, true);

            CustomCacheInterface.CleanCache();

            Release();
        }
    }
}
