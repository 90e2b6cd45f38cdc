/*
 * Keeps reference counts per resource path. When a count drops to zero or below, the path is
 * removed from tracking and the ResourceLoader is asked to unload it.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Common
{
    public class ResourceTracker
    {
        private readonly Dictionary<string, int> TrackedResources = new Dictionary<string, int>();

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void IncrementReferenceCount(string resourcePath)
        {
            int refCount;
            // A missing path leaves refCount at 0, so the first increment stores 1.
            TrackedResources.TryGetValue(resourcePath, out refCount);
            TrackedResources[resourcePath] = refCount + 1;
        }

        public int DecrementResourceCount(string resourcePath)
        {
            int refCount;
            // An untracked path is left alone, triggers no unload, and returns 0.
            if (TrackedResources.TryGetValue(resourcePath, out refCount))
            {
                TrackedResources[resourcePath] = --refCount;
                Logger.LogDebug("RESOURCE_LOADING", () => string.Format("Setting Ref Count For {0} to {1}", resourcePath, refCount));
                UnloadResourceIfUnused(resourcePath, refCount);
            }
            return refCount;
        }

        private void UnloadResourceIfUnused(string resourcePath, int refCount)
        {
            if (refCount < 0) {
                Logger.LogError("RESOURCE_LOADING", () => string.Format("Invalid reference count for {0} of {1}", resourcePath, refCount));
            }
            // Zero and negative counts both unload and untrack, so a later increment starts again
            // from 1.
            if (refCount <= 0)
            {
                TrackedResources.Remove(resourcePath);
                ResourceLoader.UnloadAsset(resourcePath);
            }
        }
    }
}
