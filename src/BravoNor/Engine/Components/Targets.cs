/*
 * A component that holds an ordered list of target entity ids and an OrderInLane value. A deep
 * copy clears the list and then takes the source's ids, so the list is replaced. Pooling clears
 * the list and sets OrderInLane to 0.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{
    public class Targets : Component, Poolable, DeepCopyable
    {
        public readonly List<int> TargetEntityIds = new List<int>();
        public int OrderInLane;

        /// <summary>
        /// Appends the given ids, keeping existing targets and any duplicates.
        /// </summary>
        public void AddTargets(IEnumerable<int> targetIds)
        {
            TargetEntityIds.AddRange(targetIds);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            TargetEntityIds.Clear();
            OrderInLane = 0;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            TargetEntityIds.Clear();
            TargetEntityIds.AddRange(((Targets)source).TargetEntityIds);
            OrderInLane = ((Targets)source).OrderInLane;
        }

        /// <summary>
        /// Returns -1 as a no-target sentinel when the list is empty; otherwise returns the
        /// earliest id added.
        /// </summary>
        public int GetFirstTarget()
        {
            if (TargetEntityIds.Count <= 0)
            {
                return -1;
            }
            return TargetEntityIds[0];
        }
    }
}
