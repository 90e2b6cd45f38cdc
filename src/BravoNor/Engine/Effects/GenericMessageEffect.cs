using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  A generic message effect type that can be parameterized with any record type to be used as a message effect.
     *  This is a more generic version of a **PhaseEffect**, where the record type does not need to implement
     *  **PlayerRecord** and will not set the value of a player id on the created record.
     *
     *  If the effect runs on a player id that is invalid or doesn't exist, then the client may not display the effect.
     *
     *  This can be used as a general message effect for any purpose.
     *
     *  \ingroup effects
     */
    public class GenericMessageEffect : NonBlockingEffect, MessageEffect
    {
        /// <summary>
        /// Must name a Record type before ToRecord is called. It is null after a pool reset.
        /// </summary>
        public System.Type RecordType;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);
            
            this.RecordType = null;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.RecordType = ((GenericMessageEffect) source).RecordType;
            base.DeepCopyFrom(source, instanceManager);
        }
        
        public Record ToRecord(InstanceManager instanceManager)
        {
            // The acquired instance is cast to Record, so a RecordType that is not a Record throws
            // InvalidCastException. No player id is written to the record.
            return (Record) instanceManager.Acquire(this.RecordType, false);
        }
    }
}
