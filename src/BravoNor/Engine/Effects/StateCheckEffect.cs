using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates that entities that are locked to the game (i.e. seeds) need to be checked if they have entered an invalid
     *  state.
     *
     *  \ingroup effects
     */
    public class StateCheckEffect : NonBlockingEffect
    {
    }
}
