/*
 * Message effect whose record is a TurnStartCompleteRecord acquired from the instance manager,
 * with no fields set here.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    public class TurnStartCompleteEffect : NonBlockingEffect, MessageEffect
    {
        public Record ToRecord(InstanceManager instances)
        {
            return instances.Acquire<TurnStartCompleteRecord>(false);
        }
    }
}
