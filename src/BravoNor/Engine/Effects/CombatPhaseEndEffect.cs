using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the combat phase is over, and that all lanes have ticked. All lane combat phase end
     *  events happen prior to this event being generated.
     *
     *  \ingroup effects
     */
    public class CombatPhaseEndEffect : NonBlockingEffect
    {
    }
}
