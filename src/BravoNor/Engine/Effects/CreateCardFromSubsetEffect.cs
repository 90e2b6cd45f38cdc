/*
 * Holds a face-down flag and an entity query for the subset a card is created from. The query
 * belongs to this instance: the pool reset releases it through EntityQueryUtils and keeps the
 * returned value, and the deep copy builds a separate query.
 */
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class CreateCardFromSubsetEffect : NonBlockingEffect
    {
        public bool ForceFaceDown;
        public EntityQuery SubsetQuery;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);

            this.SubsetQuery = EntityQueryUtils.ReturnToPool(this.SubsetQuery, instanceManager);
            this.ForceFaceDown = false;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);

            var createCardFromSubsetEffect = ((CreateCardFromSubsetEffect) source);
            // The query is copied rather than shared, because this instance's pool reset releases
            // the query it holds.
            this.SubsetQuery = EntityQueryUtils.DeepCopy(createCardFromSubsetEffect.SubsetQuery, instanceManager);
            this.ForceFaceDown = createCardFromSubsetEffect.ForceFaceDown;
        }
    }
}
