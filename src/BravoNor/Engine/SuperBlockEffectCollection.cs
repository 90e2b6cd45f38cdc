/*
 * Ordered list of effects that supports trimming from the front and deep copying; copies are
 * acquired from the pool through Effect.Copy.
 */
using System.Collections.Generic;

namespace BravoNor.Engine {
    public class SuperBlockEffectCollection : DeepCopyable {

        public readonly List<Effect> SuperblockEffects = new List<Effect>();

        public virtual void Add(Effect effect) {
            SuperblockEffects.Add(effect);
        }

        public List<Effect> GetEffects() {
            return SuperblockEffects;
        }

        /// <summary>
        /// Removes index + 1 effects from the front. For example, index 2 drops the first three and
        /// -1 drops none. An index at or beyond Count throws once the list runs out.
        /// </summary>
        public void ClearUpTo(int index) {
            while (index > -1) {
                SuperblockEffects.RemoveAt(0);
                index--;
            }
        }

        /// <summary>
        /// Drops the references only; the effects are not returned to the pool.
        /// </summary>
        public void Clear() {
            SuperblockEffects.Clear();
        }

        public virtual void DeepCopyFrom(object source, InstanceManager instances) {
            Clear();
            CopyEffects((SuperBlockEffectCollection) source, instances);
        }

        private void CopyEffects(SuperBlockEffectCollection sourceCollection, InstanceManager instances) {
            foreach (Effect sourceEffect in sourceCollection.GetEffects()) {
                Effect copy = sourceEffect.Copy(instances);
                Add(copy);
            }
        }
    }
}
