/*
 * Groups effects under the TriggerData that caused them, keeping each group in order and setting
 * each effect's SortingIndex to its position in the group. Keys match by reference, so two
 * TriggerData objects with equal ids form separate groups. Clear returns the keys to the pool but
 * not the effects, whose references are only dropped.
 */
using System.Collections.Generic;

namespace BravoNor.Engine {
    public class TriggeredEffectCollection : DeepCopyable {

        public readonly Dictionary<TriggerData, List<Effect>> TriggeredEffects = new Dictionary<TriggerData, List<Effect>>();

        public virtual void Add(TriggerData triggerData, Effect triggeredEffect) {
            var effects = GetOrCreateEffectListForEffectEntity(triggerData);
            // The index is read before the add, so a group's first effect gets 0 and its second
            // gets 1.
            triggeredEffect.SortingIndex = effects.Count;
            effects.Add(triggeredEffect);
        }

        public Dictionary<TriggerData, List<Effect>> GetTriggeredEffects() {
            return TriggeredEffects;
        }

        public void Clear(InstanceManager instances) {
            foreach (KeyValuePair<TriggerData, List<Effect>> pair in TriggeredEffects) {
                instances.Return(pair.Key);
            }

            TriggeredEffects.Clear();
        }

        private List<Effect> GetOrCreateEffectListForEffectEntity(TriggerData triggerData) {
            var success = TriggeredEffects.TryGetValue(triggerData, out List<Effect> effects);

            if (success) {
                return effects;
            }

            effects = new List<Effect>();
            TriggeredEffects[triggerData] = effects;
            return effects;
        }

        public virtual void DeepCopyFrom(object source, InstanceManager instances) {
            // Clearing first returns the current keys to the pool, so rebuilt groups do not mix
            // with old ones.
            Clear(instances);
            CopyEffectMap((TriggeredEffectCollection) source, instances);
        }

        private void CopyEffectMap(TriggeredEffectCollection sourceCollection, InstanceManager instances) {
            foreach (KeyValuePair<TriggerData, List<Effect>> kvp in sourceCollection.GetTriggeredEffects()) {
                Copy(kvp.Key, kvp.Value, instances);
            }
        }

        private void Copy(TriggerData sourceTriggerData, IEnumerable<Effect> sourceEffects, InstanceManager instances) {
            // One copied key is shared by all the copied effects of a group, which keeps them
            // together in the new map and numbers them 0, 1 and so on as they are added.
            TriggerData triggerData = sourceTriggerData.Copy(instances);

            foreach (Effect sourceEffect in sourceEffects) {
                Effect effect = sourceEffect.Copy(instances);
                Add(triggerData, effect);
            }
        }
    }
}
