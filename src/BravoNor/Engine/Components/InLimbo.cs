/*
 * Keeps the ids of locations a card has left, in the order they were added. Duplicates are kept,
 * WasInLocation is a linear Contains check, and deep copy clears before copying so the result
 * matches the source.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{
    /// <summary>
    /// A componet to hold storage data for cards that have left  board.
    /// </summary>
    public class InLimbo : Component, Poolable, DeepCopyable
    {
        /// <summary>
        /// An empty list means no recorded location, so WasInLocation returns false for every id.
        /// </summary>
        public readonly List<int> LastLocationIds = new List<int>();

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            LastLocationIds.Clear();
        }

        public void AddLastLocation(int locationId)
        {
            LastLocationIds.Add(locationId);
        }

        public void AddLastLocations(IEnumerable<int> locationIds)
        {
            LastLocationIds.AddRange(locationIds);
        }

        public bool WasInLocation(int locationId)
        {
            return LastLocationIds.Contains(locationId);
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            InLimbo other = (InLimbo)source;
            
            LastLocationIds.Clear();
            LastLocationIds.AddRange(other.LastLocationIds);
        }
    }
}
