/*
 * Stateless descriptor whose ToEffect builds a RedirectedDamageEffect from the
 * DamageEffectRedirectorContext on the effect entity; having no fields, its pool reset and deep
 * copy do nothing.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
    public class DamageEffectRedirectorDescriptor : EffectDescriptor, Component, Poolable, DeepCopyable
    {
        public Effect ToEffect(InstanceManager instances, Entity effectEntity)
        {
            // Precondition: effectEntity must carry a DamageEffectRedirectorContext filled by
            // FromOriginalEffect, since the result is used with no null check.
            DamageEffectRedirectorContext damageRedirectContext = effectEntity.GetComponent<DamageEffectRedirectorContext>();

            RedirectedDamageEffect redirectedDamageEffect = instances.Acquire<RedirectedDamageEffect>();
            damageRedirectContext.ToRedirectedEffect(redirectedDamageEffect);

            return redirectedDamageEffect;
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
        }
    }
}
