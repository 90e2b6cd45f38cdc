using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the lanes are done ticking. This means that all events for the lanes (damage, attacks,
     *  like cards causing other cards to be discarded) have been resolved. The client is not blocked on the growth of the
     *  plants of the lane. This event is typically followed CombatPhaseEnd
     *
     *  \ingroup effects
     */
    public class LaneCombatEndEffect : NonBlockingEffect
    {
    }
}
