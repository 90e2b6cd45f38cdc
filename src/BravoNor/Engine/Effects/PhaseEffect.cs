using BravoNor.Engine.Records;
using BravoNor.Engine.Queries;

namespace BravoNor.Engine.Effects
{
    /*  A special type of message effect that informs the client that the server is about to start processing the turn.
     *
     *  Any of the effects that are Player bound are supposed to happen in the context of this players turn, and should
     *  happen before the opposing player ends their turn.
     */
    public abstract class PhaseEffect<T> : NonBlockingEffect, MessageEffect where T : EffectRecord
    {
        /// <summary>
        /// Each call acquires a fresh record and stamps it with this effect's PlayerId. T must
        /// derive from EffectRecord.
        /// </summary>
        public Record ToRecord(InstanceManager instances)
        {
            var record = instances.Acquire<T>(false);
            record.PlayerId = this.PlayerId;
            
            return record;
        }
    }
}
