/*
 * Holds a list of named ability ids; pool reset empties it, and deep copy appends the source's ids
 * to any already in the list.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{
    public class ShowTriggeredIcon : Component, Poolable, DeepCopyable
    {
        public readonly List<int> NamedAbilities = new List<int>();

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            NamedAbilities.Clear();
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            List<int> abilities = ((ShowTriggeredIcon)source).NamedAbilities;
            NamedAbilities.AddRange(abilities);
        }
    }
}
