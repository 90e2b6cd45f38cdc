/*
 * Effect that counts as resolved immediately, so the processor removes it right after routing it.
 */
namespace BravoNor.Engine {
    public class NonBlockingEffect : Effect {

        public override void Resolve() {}

        public override bool IsResolved() {
            return true;
        }
    }
}
