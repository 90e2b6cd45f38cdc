/*
 * Holds the target, source and effect-entity ids plus an EffectData map. CopyFrom replaces every
 * field from another context, and Reset sets the ids back to INVALID_ID and empties the data.
 */
namespace BravoNor.Engine {
    public class EffectContext {
        public int TargetId = Entity.INVALID_ID;
        public int SourceId = Entity.INVALID_ID;
        public int EffectEntityId = Entity.INVALID_ID;
        public readonly EffectData EffectData = new EffectData();

        public void CopyFrom(EntityQueryContext context) {
            // Copies from the query context's EffectContext member.
            CopyFrom(context.EffectContext);
        }

        public void CopyFrom(EffectContext context) {
            TargetId = context.TargetId;
            SourceId = context.SourceId;
            EffectEntityId = context.EffectEntityId;
            EffectData.CopyFrom(context.EffectData);
        }

        public void Reset() {
            TargetId = Entity.INVALID_ID;
            SourceId = Entity.INVALID_ID;
            EffectEntityId = Entity.INVALID_ID;
            EffectData.Clear();
        }
    }
}
