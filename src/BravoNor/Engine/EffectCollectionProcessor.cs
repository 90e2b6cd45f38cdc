/*
 * Drives an EffectCollection. Each head effect is routed to its processors and, once resolved, is
 * removed and returned to the pool. An unresolved head stops the loop and stays at the front for a
 * later call.
 */
namespace BravoNor.Engine {
    public class EffectCollectionProcessor {

        [Inject]
        public InstanceManager Instances { private get; set; }

        [Inject]
        public EffectRouter EffectRouter { private get; set; }

        public virtual void ProcessEffects(EffectCollection effects) {
            while (effects.HasNext()) {
                Effect effect = effects.Peek();

                EffectRouter.ProcessEffect(effect);

                if (!effect.IsResolved()) {
                    break;
                }

                CompleteEffect(effects);
            }
        }

        private void CompleteEffect(EffectCollection effects) {
            Effect effect = effects.Shift();

            Instances.Return(effect);
        }
    }
}
