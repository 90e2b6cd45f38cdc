/*
 * Carries the details of a DamageEffect over to a RedirectedDamageEffect: FromOriginalEffect
 * captures the effect's data, source id, lane and particle flag, and ToRedirectedEffect writes
 * them onto the redirected effect, where the source id becomes OriginalSource. Both methods are
 * virtual so subclasses can move extra fields. Pool reset restores the same defaults the field
 * initializers give.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
    public class DamageEffectRedirectorContext : Component, Poolable, DeepCopyable
    {
        /// <summary>
        /// Readonly, so its contents always move through CopyFrom and Clear rather than by swapping
        /// the object.
        /// </summary>
        public readonly EffectData Data = new EffectData();
        public int SourceId = -1;
        public int LaneId = -1;
        public bool ShowParticleEffect = true;

        public virtual void FromOriginalEffect(DamageEffect effect)
        {
            Data.CopyFrom(effect.Data);
            SourceId = effect.SourceId;
            LaneId = effect.LaneId;
            ShowParticleEffect = effect.ShowParticleEffect;
        }
        
        public virtual void ToRedirectedEffect(RedirectedDamageEffect effect)
        {
            effect.OriginalSource = SourceId;
            effect.Data.CopyFrom(Data);
            effect.LaneId = LaneId;
            effect.ShowParticleEffect = ShowParticleEffect;
        }
        
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Data.Clear();
            SourceId = -1;
            LaneId = -1;
            ShowParticleEffect = true;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            DamageEffectRedirectorContext sourceComponent = (DamageEffectRedirectorContext) source;
            Data.CopyFrom(sourceComponent.Data);
            SourceId = sourceComponent.SourceId;
            LaneId = sourceComponent.LaneId;
            ShowParticleEffect = sourceComponent.ShowParticleEffect;
        }
    }
}
