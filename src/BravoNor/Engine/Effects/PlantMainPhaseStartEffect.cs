using BravoNor.Engine.Records;
using BravoNor.Engine.Queries;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the plant players main phase has started
     *
     *  \ingroup effects
     */
    public class PlantMainPhaseStartEffect : PhaseEffect<PlantMainPhaseStartRecord>
    {
    }
}
