/*
 * Fetches store data for platform SKU ids and passes a success flag and a string-keyed StoreData
 * dictionary to a callback.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Store
{
    public interface PlatformStoreService
    {
        void StoreDataForSkus( IEnumerable<string> platformSkuIds,
            Action<bool, IDictionary<string, StoreData>> onCompletion );
    }
}
