using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the client has finished targeting and created a batch of buffered effects which may)
     *  have caused other effects after its resolution
     *
     *  \ingroup effects
     */
    public class ChooseTargetPhaseEndEffect : PhaseEffect<ChooseTargetPhaseEndRecord>
    {
    }
}
