using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the lanes are starting, this means that all events for the lanes will happen,
     *  the client is blocked until the lanes end.
     *
     *  \ingroup effects
     */
    public class LaneCombatStartEffect : NonBlockingEffect
    {
    }
}
