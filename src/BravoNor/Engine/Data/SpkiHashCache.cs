/*
 * Readonly string-to-string map of cached hash records, created empty.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    public class SpkiHashCache
    {
        public readonly Dictionary<string, string> SpkiHashCacheRecords = new Dictionary<string, string>();
    }
}
