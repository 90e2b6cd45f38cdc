using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the client should start collecting all of the effects that it can produce from
     *  the buffered targeted effects that it receives
     *
     *  \ingroup effects
     */
    public class ChooseTargetPhaseStartEffect : PhaseEffect<ChooseTargetPhaseStartRecord>
    {
    }
}
