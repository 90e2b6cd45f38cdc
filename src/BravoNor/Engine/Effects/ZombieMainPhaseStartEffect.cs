using BravoNor.Engine.Records;
using BravoNor.Engine.Queries;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the zombie players main phase has started
     *
     *  \ingroup effects
     */
    public class ZombieMainPhaseStartEffect : PhaseEffect<ZombieMainPhaseStartRecord>
    {
    }
}
