/*
 * An effect that stays unresolved until Resolve is called or it is cancelled. The flag is cleared
 * on return to the pool and carried over by deep copies.
 */
namespace BravoNor.Engine {
    public class BlockingEffect : Effect {

        bool Resolved;

        public override void Resolve() {
            Resolved = true;
        }

        public override bool IsResolved() {
            // Counting cancellation as resolved means a cancelled blocker no longer stops
            // EffectCollectionProcessor.
            return Resolved || IsCancelled();
        }

        public override void HandleReturnToPool(InstanceManager instanceManager) {
            base.HandleReturnToPool(instanceManager);

            Resolved = false;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager) {
            base.DeepCopyFrom(source, instanceManager);

            Resolved = ((BlockingEffect) source).Resolved;
        }
    }
}
