/*
 * Pooled record of the effect-entity, original-target and source ids behind a trigger. Returning
 * to the pool resets all three to INVALID_ID, and Copy acquires a pooled instance carrying the
 * same ids. It defines no equality of its own, so as a dictionary key it compares by reference.
 */
namespace BravoNor.Engine {
    public class TriggerData : Poolable {

        public int EffectEntityId = Entity.INVALID_ID;
        public int OriginalTargetId = Entity.INVALID_ID;
        public int SourceId = Entity.INVALID_ID;

        public TriggerData() {}

        public TriggerData(int effectEntityId, int originalTargetId, int sourceId) {
            EffectEntityId = effectEntityId;
            OriginalTargetId = originalTargetId;
            SourceId = sourceId;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) {
            EffectEntityId = Entity.INVALID_ID;
            OriginalTargetId = Entity.INVALID_ID;
            SourceId = Entity.INVALID_ID;
        }

        public TriggerData Copy(InstanceManager instances) {
            TriggerData copy = instances.Acquire<TriggerData>(true);
            copy.OriginalTargetId = OriginalTargetId;
            copy.EffectEntityId = EffectEntityId;
            copy.SourceId = SourceId;
            return copy;
        }
    }
}
