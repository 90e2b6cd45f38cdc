/// <summary>
/// Tracks which version of each asset bundle is cached on the device. New downloads are staged
/// first and become cached only when the changes are committed.
/// </summary>
public interface AssetBundleCacheInterface
{
    int PendingEntryCount { get; }
    bool CleanCache();
    bool IsVersionCached(string bundleName, int version);
    bool IsGroupCached(string groupName);
    bool FullCacheAudit(string groupName);
    int? GetCachedVersion(string bundleName);
    bool IsVersionStaged(string bundleName, int version);
    void AddStagedCacheEntry(string bundleName, int version);
    void CommitCacheChanges();
    void RevertCacheChanges();
}
