/*
 * Checks that an effect's target is still present and, when the effect asks for it, still matches
 * the effect entity's targeting rules. An id of -1 passes, and a target missing from the model
 * fails.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
    public class EffectTargetValidator
    {
        [Inject]
        public EntityModel Model { private get; set; }

        [Inject]
        public AdditionalTargetValidator AdditionalTargetValidator { private get; set; }

        public bool HasValidTarget(Effect effect, Entity effectEntity, EntityQueryContext context)
        {
            if (-1 == effect.TargetId)
            {
                return true;
            }

            Entity target = Model.GetEntityById(effect.TargetId);

            if (target == null)
            {
                return false;
            }

            if (false == effect.RequiresTargetValidation)
            {
                return true;
            }

            return IsTargetable(target, effect, effectEntity, context);
        }

        bool IsTargetable(Entity target, Effect effect, Entity effectEntity, EntityQueryContext context)
        {
            PrimaryTargetFilter filter = effectEntity.GetComponent<PrimaryTargetFilter>();
            // Short-circuit: the additional-target check runs only when the primary filter query
            // rejects the target.
            return filter.Query.Matches(target, context) || AdditionalTargetValidator.IsValidTarget(target, effect, context, filter);
        }
    }
}
