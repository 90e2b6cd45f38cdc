/*
 * Judges whether an effect's effect entity still justifies running the effect. An id of -1 passes,
 * a missing entity fails, and effect types on ValidatedEffectBlackList pass with no further
 * checks. Every other effect must pass the trigger check and then the target check. Both run
 * against a pooled query context built from the effect's context and centred on the entity's
 * source card, and that context is returned before the result is given back.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;

namespace BravoNor.Core.Systems
{
    public class EffectEntityValidator
    {
        [Inject]
        public EntityModel Model { private get; set; }

        [Inject]
        public InstanceManager Instances { private get; set; }

        [Inject]
        public TriggerValidator TriggerValidator { private get; set; }

        [Inject]
        public EffectTargetValidator TargetValidator { private get; set; }

        [Inject]
        public EffectEntityUtils EffectEntityUtils { private get; set; }

        public bool HasValidEffectEntity(Effect effect)
        {
            if (effect.EffectEntityId == -1)
            {
                return true;
            }

            Entity effectEntity = Model.GetEntityById(effect.EffectEntityId);

            if (effectEntity == null)
            {
                return false;
            }

            if (false == ValidatedEffectBlackList.RequiresValidation(effect))
            {
                return true;
            }

            EntityQueryContext context = CreateQueryContext(effect, effectEntity);

            bool result = IsValid(effectEntity, context, effect);

            Instances.Return(context);

            return result;
        }

        bool IsValid(Entity effectEntity, EntityQueryContext context, Effect effect)
        {
            // The trigger check runs first; a failed trigger skips the target check.
            if (false == ShouldTrigger(context, effectEntity))
            {
                return false;
            }

            return TargetValidator.HasValidTarget(effect, effectEntity, context);
        }

        bool ShouldTrigger(EntityQueryContext context, Entity effectEntity)
        {
            return TriggerValidator.ShouldTriggerEffect(effectEntity, context);
        }

        EntityQueryContext CreateQueryContext(Effect effect, Entity effectEntity)
        {
            EntityQueryContext queryContext = Instances.Acquire<EntityQueryContext>();
            queryContext.EffectContext.CopyFrom(effect.Context);
            // SelfId is the source card, so self-relative queries in the trigger and target
            // filters refer to that card.
            queryContext.SelfId = EffectEntityUtils.GetSourceCardId(effectEntity);
            return queryContext;
        }
    }
}
