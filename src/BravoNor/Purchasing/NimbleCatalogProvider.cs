/*
 * Catalog source whose refresh interval is set by Initialize, with an async fetch that returns a
 * flag and the items, a manual refresh and a debug log.
 */
using System;
using BravoNor.Identity;

namespace BravoNor.Purchasing
{
    public interface NimbleCatalogProvider
    {
        void Initialize(float timeBetweenRefreshes);
        void GetNimbleCatalog(Action<bool, global::NimbleBridge_MTXCatalogItem[]> onCompletion);
        void RefreshCatalog();
        void DebugLogCatalog();
    }
}
