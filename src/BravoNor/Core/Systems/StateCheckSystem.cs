/*
 * On a StateCheckEffect, asks the StateCheckEffectAdder to queue state-check effects after the
 * current effect group; the incoming effect's own data is not read.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems {
    public class StateCheckSystem : EffectSystem {
        [Inject]
        public StateCheckEffectAdder EffectAdder { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<StateCheckEffect>(ProcessEffect);
        }

        private void ProcessEffect(Effect stateCheckEffect) {
            EffectAdder.AddStateCheckEffectsAfterCurrentGroup();
        }
    }
}
