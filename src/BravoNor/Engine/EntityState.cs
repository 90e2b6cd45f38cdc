/*
 * Holds attack, health and a list of special abilities. Reset zeroes the numbers and empties the
 * list. CopyFrom replaces all three with another state's values, copying the ability entries
 * rather than sharing the list.
 */
using System.Collections.Generic;

namespace BravoNor.Engine {
    public class EntityState {
        public int Attack;
        public int Health;

        public readonly List<BravoNor.Engine.Components.SpecialAbilityType> Abilities 
            = new List<BravoNor.Engine.Components.SpecialAbilityType>();

        // Cleanup
        public void Reset() {
            Abilities.Clear();
            Attack = Health = 0;
        }

        public void CopyFrom(EntityState otherState) {
            Attack = otherState.Attack;
            Health = otherState.Health;

            Abilities.Clear();
            Abilities.AddRange(otherState.Abilities);
        }
    }
}
