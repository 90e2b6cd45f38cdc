/*
 * Decides whether an entity can be an extra target for an effect beyond its primary filter. Only
 * filters whose additional target type is Query can succeed. The query runs against a pooled
 * context that copies the caller's effect context but is centred on the effect's additional target
 * source.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
    public class AdditionalTargetValidator
    {
        [Inject]
        public InstanceManager Instances { private get; set; }

        public bool IsValidTarget(Entity target, Effect effect, EntityQueryContext context, TargetEntityFilter filter)
        {
            // Any additional target type other than Query leaves this false.
            bool result = false;

            if (filter.AdditionalTargetType == AdditionalTargetType.Query)
            {
                EntityQueryContext additionalTargetContext = CreateAdditionalTargetContext(effect, context);
                result = filter.AdditionalTargetQuery.Matches(target, additionalTargetContext);
                // The pooled context goes back to the pool right after the match and is not held
                // past this call.
                Instances.Return(additionalTargetContext);
            }

            return result;
        }

        EntityQueryContext CreateAdditionalTargetContext(Effect effect, EntityQueryContext context)
        {
            EntityQueryContext queryContext = Instances.Acquire<EntityQueryContext>();
            queryContext.EffectContext.CopyFrom(context.EffectContext);
            // SelfId points at the additional target source, so self-relative parts of the query
            // are judged from that entity instead of from the caller's self.
            queryContext.SelfId = effect.AdditionalTargetSourceId;
            return queryContext;
        }
    }
}
