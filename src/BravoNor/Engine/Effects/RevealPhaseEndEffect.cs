using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the player should stop revealing cards for the player whose turn is ending now.
     *
     *  \ingroup effects
     */
    public class RevealPhaseEndEffect : PhaseEffect<RevealPhaseEndRecord>
    {
    }
}
