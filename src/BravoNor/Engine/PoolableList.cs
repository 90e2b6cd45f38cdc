/*
 * A List that can be pooled; returning it to the pool empties it.
 */
using System.Collections.Generic;

namespace BravoNor.Engine
{
    public class PoolableList<T> : List<T>, Poolable
    {
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Clear();
        }
    }
}
