using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  Shuffles the positions of the gravestones in the game, so that they will appear in a different order.
     *
     *  \ingroup effects
     */
    public class ShuffleGravestonesEffect : NonBlockingEffect
    {
    }
}
