/*
 * Listens to every effect and marks the effect entity that produced it with a Triggered component.
 * Triggered-ability start and end effects are skipped, as are effects with no effect entity (-1).
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
    public class EffectEntityTriggeredSystem : EffectSystem
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForAllEffects(ProcessEffect);
        }

        void ProcessEffect(Effect effect)
        {
            if (ShouldProcessEffect(effect))
            {
                Entity effectEntity = Model.GetEntityById(effect.EffectEntityId);
                // GetOrAdd keeps a single Triggered component when the same entity produces
                // several effects.
                effectEntity.GetOrAddComponent<Triggered>();
            }
        }

        bool ShouldProcessEffect(Effect effect)
        {
            if (effect is TriggeredAbilityStartEffect)
            {
                return false;
            }
            else if (effect is TriggeredAbilityEndEffect)
            {
                return false;
            }
            else if (-1 == effect.EffectEntityId)
            {
                return false;
            }

            return true;
        }
    }
}
