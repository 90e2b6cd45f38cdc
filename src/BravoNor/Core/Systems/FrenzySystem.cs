/*
 * Turns each FrenzyEffect into a pooled ExtraAttackInLaneEffect for the same target with
 * AttackAsFighter set, added to the current group. ExtraAttackRecorderSystem is registered for
 * that effect type.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
    public class FrenzySystem : EffectSystem
    {
        [Inject]
        public EffectCollection Effects { private get; set; }

        [Inject]
        public InstanceManager Instances { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<FrenzyEffect>(ProcessEffect);
        }

        void ProcessEffect(FrenzyEffect effect)
        {
            ExtraAttackInLaneEffect extraAttackEffect = Instances.Acquire<ExtraAttackInLaneEffect>();
            extraAttackEffect.AttackAsFighter = true;
            extraAttackEffect.TargetId = effect.TargetId;
            Effects.AddToCurrentGroup(extraAttackEffect);
        }
    }
}
