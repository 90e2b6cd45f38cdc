using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that all lane combat start prereq events have happened; this means all buff effects
     *  that target the cards in the lane has resolved, and all dispel and skip attack phase effects have also happened
     *
     *  \ingroup effects
     */
    public class LaneCombatPreStartEffect : NonBlockingEffect
    {
    }
}
