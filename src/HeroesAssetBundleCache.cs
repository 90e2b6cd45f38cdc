/*
 * Tracks which single version of each named bundle sits in the local cache. The in-memory map is
 * loaded from the version file at PostConstruct. Downloads land in staging and are queued with
 * AddStagedCacheEntry. CommitCacheChanges moves queued files into their cache paths, updates the
 * map, rewrites the version file and deletes superseded versions; RevertCacheChanges just drops
 * the queue. CleanCache wipes the cache folders and the group-version prefs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using BravoNor.ContentDelivery;
using BravoNor.Common;
using BravoNor.Utilities;
using BravoNor.Engine;
using UnityEngine;

public class HeroesAssetBundleCache : AssetBundleCacheInterface
{
    [Serializable]
    public class CacheEntry
    {
        public string Name;
        public int Version;
    }

    [Serializable]
    public class CacheEntries
    {
        public List<CacheEntry> Entries;
    }

    [Inject]
    public FileSystem FileSystem { private get; set; }

    [Inject]
    public ChannelLogger Logger { private get; set; }

    [Inject]
    public AssetBundleUtilitiesWrapper AssetBundleUtilitiesWrapper { private get; set; }

    /// <summary>
    /// Bundle name to cached version, one version per name. The committed set is what gets written
    /// to the version file.
    /// </summary>
    private readonly Dictionary<string, int> CachedBundles = new Dictionary<string, int>();
    /// <summary>
    /// Queued staged downloads in arrival order. Duplicates are allowed, and the list is emptied
    /// only by Commit or Revert.
    /// </summary>
    private readonly List<CacheEntry> PendingEntries = new List<CacheEntry>();

    public int PendingEntryCount { get { return PendingEntries.Count; } }

    public bool CleanCache()
    {
        try
        {
            var cacheDir = AssetBundleUtilities.AbgCacheDir;
            if(Directory.Exists(cacheDir))
            {
                var cachedFiles = Directory.GetFiles(cacheDir);
                foreach (var path in cachedFiles)
                {
                    // Each group file in the group cache folder has a matching prefs key made from
                    // its file name. The keys are removed before the folder itself.
                    PlayerPrefs.DeleteKey("AssetBundleGroupVersion."+Path.GetFileName(path));
                }
                PlayerPrefs.Save();
                Directory.Delete(cacheDir, true);
            }

            if(Directory.Exists(AssetBundleUtilities.CacheDir))
            {
                Directory.Delete(AssetBundleUtilities.CacheDir, true);
            }

            // Pending entries and the version file are not touched here. On an exception before
            // this point, the map keeps its entries while some files or prefs may already be gone.
            CachedBundles.Clear();
        }
        catch(Exception ex)
        {
            Logger.LogError("DOWNLOADS", string.Format("CleanCache failed: {0}", ex.Message));
            return false;
        }
        return true;
    }

    public bool IsVersionCached( string bundleName, int version )
    {
        int cachedVersion;
        if(CachedBundles.TryGetValue(bundleName, out cachedVersion))
        {
            // An exact version match is needed. Unknown names are reported as not cached.
            return version == cachedVersion;
        }

        return false;
    }

    public bool IsGroupCached( string groupName )
    {
        var groupFile = AssetBundleUtilities.GetBundleGroupFilePath( groupName );
        var group = AssetBundleUtilities.Read<AssetBundleGroup>( groupFile );

        if(group == null)
            return false;

        // Checks only the in-memory map, not the disk. A group with no contents counts as cached,
        // and an unreadable group does not.
        for(var i = 0; i < group.Contents.Count; i++)
        {
            var info = group.Contents[i];
            if(!IsVersionCached(info.Name, info.Version))
                return false;
        }

        return true;
    }

    public bool FullCacheAudit( string groupName )
    {
        var groupFile = AssetBundleUtilities.GetBundleGroupFilePath( groupName );
        var group = AssetBundleUtilities.Read<AssetBundleGroup>( groupFile );

        if(group == null)
        {
            Logger.LogError("DOWNLOADS", string.Format( "FullCacheAudit, missing group: {0}", groupName ));
            return false;
        }

        var isAllCached = true;

        // The loop never stops early, so every mismatch and missing file in the group gets logged.
        for(var i = 0; i < group.Contents.Count; i++)
        {
            var info = group.Contents[i];

            // Check our In-memory map for something cached that doesn't match
            int actual;
            // A bundle absent from the map passes this check, and only the file check below
            // applies to it.
            if(CachedBundles.TryGetValue(info.Name, out actual) && info.Version != actual)
            {
                var message = string.Format( "FullCacheAudit, cached version was different from expected version from group - bundle: {0} expected: {1} actual: {2}", info.Name, info.Version, actual );
                Logger.LogError("DOWNLOADS", message);
                isAllCached = false;

                var actualPath = AssetBundleUtilities.GetPathForBundle(info.Name, info.Version);
                if(!File.Exists(actualPath))
                {
                    var fileMissingException = string.Format( "FullCacheAudit, 'actual' file was missing - bundle: {0} v{1}, file: {2}", info.Name, info.Version, actualPath );
                    Logger.LogError("DOWNLOADS", fileMissingException);
                }
            }

            // Check the filesystem to make sure we actually have what we say
            var path = AssetBundleUtilities.GetPathForBundle(info.Name, info.Version);
            // Checked for every bundle, so a map that agrees with the group still fails when the
            // file is gone.
            if(!File.Exists(path))
            {
                var exceptionMessage = string.Format( "FullCacheAudit, expected file was missing - bundle: {0} v{1}, file: {2}", info.Name, info.Version, path );
                Logger.LogError("DOWNLOADS", exceptionMessage);
                isAllCached = false;
            }
        }
        
        return isAllCached;
    }

    public int? GetCachedVersion( string bundleName )
    {
        int cachedVersion;

        // Null, not 0, for a bundle that was never cached.
        return CachedBundles.TryGetValue(bundleName, out cachedVersion) ? cachedVersion : default(int?);
    }

    public bool IsVersionStaged( string bundleName, int version )
    {
        // Only looks for the staged file; pending entries are not consulted.
        return FileSystem.FileExists(AssetBundleUtilities.GetStagingPathForBundle(bundleName, version));
    }

    public void AddStagedCacheEntry( string bundleName, int version )
    {
        Logger.LogVerbose("DOWNLOADS", string.Format("Adding {0} with version {1} to pending entries", bundleName, version));
        PendingEntries.Add(new CacheEntry { Name = bundleName, Version = version });
    }

    /// <summary>
    /// Example: with ui at version 3 cached and ui version 4 pending and staged, version 3 is
    /// queued for deletion. The staged file is copied to the cache path for version 4 and then
    /// removed, ui maps to 4, the version file is rewritten, and the version 3 file is deleted.
    /// </summary>
    public void CommitCacheChanges()
    {
        var entriesToDelete = new List<CacheEntry>();
        foreach(var entry in PendingEntries)
        {
            Logger.LogVerbose("DOWNLOADS", string.Format("Adding {0} with version {1} to CachedBundles", entry.Name, entry.Version));

            var path = AssetBundleUtilitiesWrapper.GetStagingPathForBundle(entry.Name, entry.Version);
            if(FileSystem.FileExists(path))
            {
                // An already cached version is skipped with its staged file left in place, and the
                // map is not touched for it.
                if(IsVersionCached(entry.Name, entry.Version))
                {
                    Logger.LogError("DOWNLOADS", string.Format("Pending entry `{0}` with version `{1}` is already cached! Ignoring!", entry.Name, entry.Version));
                    continue;
                }

                //Queue old version for deletion
                int oldVersion;
                // When the name is new, oldVersion stays 0, which is the value the collision
                // message below shows.
                if(CachedBundles.TryGetValue(entry.Name, out oldVersion))
                {
                    entriesToDelete.Add(new CacheEntry { Name = entry.Name, Version = oldVersion } );
                }

                var newPath = AssetBundleUtilitiesWrapper.GetPathForBundle(entry.Name, entry.Version);

                AssetBundleUtilitiesWrapper.EnsureDirectoryExists(newPath);
                if ( !FileSystem.FileExists(path) )
                {
                    Logger.LogError( "DOWNLOADS", "Casey said this wasn't possible" );
                }

                if(FileSystem.FileExists(newPath))
                {
                    Logger.LogError("DOWNLOADS", string.Format("Trying to move stage file `{0}` to cache location `{1}`, but a file already exists. Old version was {2}; new version is {3}", path, newPath, oldVersion, entry.Version));
                }

                // The copy overwrites, so an existing file at the cache path is replaced rather
                // than failing the commit.
                FileSystem.CopyFile(path, newPath, true);
                FileSystem.DeleteFile(path);
            }
            else if(!path.Contains("AssetBundleGroupVersion."))
            {
                // A missing staged file throws unless its path has the group-version marker.
                // Earlier entries are already moved and in the map, while the queue and version
                // file stay as they were. A marked path with no file is still recorded in the map.
                var message = string.Format("Pending entry `{0}` (from `{1}` version `{2}`)has no file staged!", path, entry.Name, entry.Version);
                Logger.LogError("DOWNLOADS", message);
                throw new InvalidOperationException(message);
            }

            CachedBundles[entry.Name] = entry.Version;
        }

        //Write out new cache
        var cacheEntries = new List<CacheEntry>();
        // The whole map is written, not just this commit's changes, so the file always mirrors the
        // in-memory state.
        foreach(var entry in CachedBundles)
        {
            cacheEntries.Add(new CacheEntry { Name = entry.Key, Version = entry.Value} );
        }

        var cache = new CacheEntries { Entries = cacheEntries };
        AssetBundleUtilitiesWrapper.WriteVersionFilesPath(cache);

        //Queued entries clean up
        foreach(var entry in entriesToDelete)
        {
            Logger.LogVerbose("DOWNLOADS", string.Format("Deleting {0} old version {1}", entry.Name, entry.Version));
            var path = AssetBundleUtilitiesWrapper.GetPathForBundle(entry.Name, entry.Version);
            if(!FileSystem.FileExists(path))
            {
                Logger.LogWarning("DOWNLOADS", string.Format("{0} old version {1} didn't exist to delete", entry.Name, entry.Version));
                continue;
            }

            FileSystem.DeleteFile(path);
        }

        PendingEntries.Clear();
    }

    public void RevertCacheChanges()
    {
        Logger.LogVerbose("DOWNLOADS", "Reverting Cache changes");
        // Staged files are left on disk; only the queue is discarded.
        PendingEntries.Clear();
    }

    [PostConstruct]
    public void PostConstruct()
    {
        // With no version file, the cache starts empty.
        var cache = AssetBundleUtilities.ReadVersionFilePath();
        if(cache == null)
        {
            Logger.LogVerbose("DOWNLOADS", "No versions cache found");
            return;
        }

        foreach(var entry in cache.Entries)
        {
            Logger.LogVerbose("DOWNLOADS", string.Format("Adding {0} with version {1} already cached", entry.Name, entry.Version));
            // Dictionary.Add throws on a name repeated in the file.
            CachedBundles.Add(entry.Name, entry.Version);

            var path = AssetBundleUtilities.GetPathForBundle(entry.Name, entry.Version);
            // A missing file is only logged. The entry stays in the map, so IsVersionCached still
            // reports it until FullCacheAudit or a commit changes it.
            if ( !FileSystem.FileExists(path) && !path.Contains("AssetBundleGroupVersion") ) //Hack Alert 
            {
                Logger.LogError("DOWNLOADS", string.Format("FILE IS MISSING !!! for bundle {0} version {1}" , entry.Name, entry.Version));
                Debug.LogErrorFormat( "FILE IS MISSING !!! for bundle {0} version {1}" , entry.Name, entry.Version );
            }
        }
    }

}
