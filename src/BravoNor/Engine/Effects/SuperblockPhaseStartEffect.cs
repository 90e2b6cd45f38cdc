/*
 * A message effect for the start of the superblock phase that carries the ids of the drawn card
 * and the hand. ToRecord fills a PlaySuperblockPhaseStartRecord acquired from the instance manager
 * with the player id, card id and hand id. Both ids start at -1, go back to -1 on pool reset, and
 * are copied after the base class.
 */
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class SuperblockPhaseStartEffect : NonBlockingEffect, MessageEffect
    {
        public int DrawnCardId = -1;
        public int HandId = -1;

        public Record ToRecord(InstanceManager instances)
        {
            var record = instances.Acquire<PlaySuperblockPhaseStartRecord>(false);
            record.PlayerId = this.PlayerId;
            // The record names this field CardId, and it receives DrawnCardId.
            record.CardId = this.DrawnCardId;
            record.HandId = this.HandId;
            return record;
        }
        
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);

            this.DrawnCardId = ((SuperblockPhaseStartEffect) source).DrawnCardId;
            this.HandId = ((SuperblockPhaseStartEffect) source).HandId;
        }

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);

            this.DrawnCardId = -1;
            this.HandId = -1;
        }
    }
}
