/*
 * Turns this message effect into a MulliganPhaseStartRecord acquired from the instance manager and
 * sets nothing on it, unlike PhaseEffect, which sets a player id.
 */
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class MulliganPhaseStartEffect : NonBlockingEffect, MessageEffect
    {
        public Record ToRecord(InstanceManager instances)
        {
            return (instances.Acquire<MulliganPhaseStartRecord>(false));
        }
    }
}
