/*
 * Carries a draw count and an entity query for the subset to draw from. The base class resets or
 * copies first. Then the count is cleared or copied, and the query is either released through
 * EntityQueryUtils or deep copied, so two effects never hold the same query object.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class DrawCardFromSubsetAbilityEffect : NonBlockingEffect
    {
        public int DrawAmount;
        public EntityQuery SubsetQuery;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);

            this.DrawAmount = 0;
            this.SubsetQuery = EntityQueryUtils.ReturnToPool(this.SubsetQuery, instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);

            var drawCardEffect = ((DrawCardFromSubsetAbilityEffect) source);
            this.DrawAmount = drawCardEffect.DrawAmount;
            // A separate copy is needed because this instance's pool reset later releases whatever
            // query it holds.
            this.SubsetQuery = EntityQueryUtils.DeepCopy(drawCardEffect.SubsetQuery, instanceManager);
        }
    }
}
