/*
 * Never reports itself resolved, even when cancelled, so it stops effect processing at the head of
 * the queue.
 */
namespace BravoNor.Engine {
    public class UnresolvableBlockingEffect : Effect {

        public override void Resolve() {
        }

        public override bool IsResolved() {
            return false;
        }
    }
}
