/*
 * Turns a redirected damage effect into an ordinary DamageEffect taken from the instance pool,
 * deep-copied from the incoming effect but with its source set to the original source, and queues
 * it in the current effect group.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems {
    public class RedirectedDamageEffectSystem : EffectSystem {
        [Inject]
        public EffectCollection EffectCollection { private get; set; }

        [Inject]
        public InstanceManager Instances { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<RedirectedDamageEffect>(ProcessEffect);
        }

        public void ProcessEffect(RedirectedDamageEffect effect) {
            DamageEffect damage = Instances.Acquire<DamageEffect>(true);
            damage.DeepCopyFrom(effect, Instances);
            damage.SourceId = effect.OriginalSource;
            EffectCollection.AddToCurrentGroup(damage);
        }
    }
}
