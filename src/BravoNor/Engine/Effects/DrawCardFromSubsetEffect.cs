/*
 * Describes drawing a card from a subset picked by an entity query, along with the ids of the hand
 * and the drawn card. The query is a field owned by this instance, released on pool reset and deep
 * copied on copy. HandId and DrawnCardId are stored in the shared Data store and read back through
 * GetEntityId.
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
    public class DrawCardFromSubsetEffect : NonBlockingEffect
    {
        public EntityQuery SubsetQuery;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);

            this.SubsetQuery = EntityQueryUtils.ReturnToPool(this.SubsetQuery, instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);

            var drawCardEffect = ((DrawCardFromSubsetEffect) source);
            this.SubsetQuery = EntityQueryUtils.DeepCopy(drawCardEffect.SubsetQuery, instanceManager);
        }

        /// <summary>
        /// The value lives in Data under EffectValue.HandId, so the reset and copy overrides in
        /// this class do not touch it.
        /// </summary>
        public int HandId
        {
            get { return Data.GetEntityId(EffectValue.HandId); }
            set { Data.SetValue(EffectValue.HandId, value); } 
        }
        
        public int DrawnCardId
        {
            get { return Data.GetEntityId(EffectValue.DrawnCardId); }
            set { Data.SetValue(EffectValue.DrawnCardId, value); } 
        }
    }
}
