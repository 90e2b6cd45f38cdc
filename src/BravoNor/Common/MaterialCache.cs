/*
 * Keeps one reference-counted copy of a material per integer hash code, so callers that ask with
 * the same hash share a single clone. GetMaterial clones the supplied material on the first
 * request for a hash, then returns that same clone on later requests and raises its count.
 * RemoveReference lowers the count and destroys the clone once it reaches zero. Release destroys
 * every clone whatever its count and empties the map, so each GetMaterial should be matched by one
 * RemoveReference or a final Release.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Common {
    public class MaterialCache
    {
        private readonly IDictionary<int, CacheEntry> MaterialCacheMap = new Dictionary<int, CacheEntry>();

        public Material GetMaterial(int hashCode, [NotNull] Material defaultMaterial)
        {
            // On a hit, defaultMaterial is ignored: GetMaterial(7, A) followed by GetMaterial(7,
            // B) returns the clone of A both times, with its count at 2.
            if (MaterialCacheMap.ContainsKey(hashCode))
            {
                var entry = MaterialCacheMap[hashCode];
                entry.IncrementRefCount();
                return entry.Material;
            }

            var newEntry = new CacheEntry(defaultMaterial);
            MaterialCacheMap.Add(hashCode, newEntry);

            return newEntry.Material;
        }

        public bool IsMaterialForHashCode(int hashCode, [NotNull] Material testedMaterial)
        {
            if (!MaterialCacheMap.ContainsKey(hashCode))
            {
                return false;
            }

            // Compares against the cached clone, so the source material given to GetMaterial never
            // matches; the reference count is not changed.
            return testedMaterial == MaterialCacheMap[hashCode].Material;
        }

        public void Release()
        {
            foreach (CacheEntry entry in MaterialCacheMap.Values)
            {
                DeleteEntry(entry);
            }

            MaterialCacheMap.Clear();
        }

        public void RemoveReference(int hashCode)
        {
            if (!MaterialCacheMap.ContainsKey(hashCode))
            {
                return;
            }

            var entry = MaterialCacheMap[hashCode];
            entry.DecrementRefCount();
            
            // Starting from a count of 2, the first call leaves the entry cached at 1, and the
            // second drops it to 0, removes it and destroys the clone.
            if (entry.HasReferences())
            {
                return;
            }

            MaterialCacheMap.Remove(hashCode);
            DeleteEntry(entry);
        }

        private void DeleteEntry(CacheEntry entry)
        {
            if (entry == null)
            {
                return;
            }

            entry.Release();
        }

        private sealed class CacheEntry
        {
            public Material Material;
            public int RefCount;

            public string MaterialName
            {
                get { return Material.name; }
            }

            public CacheEntry([NotNull] Material sourceMaterial)
            {
                RefCount = 1;

                Material = new Material(sourceMaterial);
                Material.name = sourceMaterial.name;
                // DontSave keeps the runtime clone out of saved scenes and away from automatic
                // unloading, so it stays alive until this cache destroys it.
                Material.hideFlags = HideFlags.DontSave;

                Material.CopyPropertiesFromMaterial(sourceMaterial);
            }

            public void IncrementRefCount()
            {
                RefCount = RefCount + 1;
            }

            public void DecrementRefCount()
            {
                RefCount = RefCount - 1;
            }

            public bool HasReferences()
            {
                return RefCount > 0;
            }

            public void Release()
            {
                if (Material == null)
                {
                    return;
                }

                Object.Destroy(Material);
                Material = null;
            }
        }
    }
}
