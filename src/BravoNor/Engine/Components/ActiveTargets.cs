/*
 * Pooled, copyable list of target ids; returning it to the pool empties the list, and a deep copy
 * replaces its contents with the source's ids.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{
    public class ActiveTargets : Component, Poolable, DeepCopyable
    {
        public readonly List<int> TargetIds = new List<int>();

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            TargetIds.Clear();
        }

        public void DeepCopyFrom(object cloneComponent, InstanceManager instanceManager)
        {
            // Clearing first makes the copy match the source instead of appending to ids left from
            // earlier use.
            TargetIds.Clear();
            TargetIds.AddRange(((ActiveTargets)cloneComponent).TargetIds);
        }
    }
}
