/*
 * Turn start effect that carries a turn count, resets it for pooling, copies it between instances
 * and writes it into the TurnStartRecord it produces.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    public class TurnStartEffect : NonBlockingEffect, MessageEffect
    {
        public int TurnCount;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);
            // Zeroed after the base cleanup, so a pooled instance starts again with count 0.
            TurnCount = 0;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);
            TurnCount = ((TurnStartEffect) source).TurnCount;
        }

        public Record ToRecord(InstanceManager instances)
        {
            var turnStartRecord = instances.Acquire<TurnStartRecord>(false);
            // Only TurnCount is set on the acquired record; for example an effect at turn 3 yields
            // a record with TurnCount 3.
            turnStartRecord.TurnCount = TurnCount;
            return turnStartRecord;
        }
    }
}
