using BravoNor.Engine.Records;
using BravoNor.Engine.Components;
using System.Linq;

namespace BravoNor.Engine.Effects
{
    /*  This effect occurs when a card gains or (or is removed) from the first **FrenzyRecord** in a specific lane
     *
     *  \ingroup effects
     */
    public class FrenzyEffect : NonBlockingEffect
    {
    }
}
