/*
 * Dictionary from EffectValue keys to ints, compared through EffectValueComparer. Its lookups fall
 * back to a default value instead of throwing.
 */
using System.Collections.Generic;

namespace BravoNor.Engine {
    public class EffectData : Dictionary<BravoNor.Engine.Effects.EffectValue, int> { 

        public EffectData() : base(new BravoNor.Engine.Effects.EffectValueComparer()) {}

        public int GetValue(BravoNor.Engine.Effects.EffectValue key, int defaultValue=0) {
            if (TryGetValue(key, out int val)) {
                return val;
            }

            return defaultValue;
        }

        public int GetEntityId(BravoNor.Engine.Effects.EffectValue key) {
            // A missing key reads as INVALID_ID, so an unset id slot looks like no entity.
            return GetValue(key, Entity.INVALID_ID);
        }
        
        public void SetValue(BravoNor.Engine.Effects.EffectValue key, int value) {
            this[key] = value;
        }

        /// <summary>
        /// Clears first, so keys that are not in the source do not remain.
        /// </summary>
        public void CopyFrom(EffectData data) {
            Clear();
            foreach (KeyValuePair<BravoNor.Engine.Effects.EffectValue, int> kvp in data) {
                Add(kvp.Key, kvp.Value);
            }
        }
    }
}
