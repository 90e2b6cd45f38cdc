using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the combat phase has started, this denotes the current turn loop cycles through
     *  each lane combat.
     *
     *  \ingroup effects
     */
    public class CombatPhaseStartEffect : NonBlockingEffect
    {
    }
}
