using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates that entities in a lane may have moved position to the first in the lane, or have gained/lost certain
     *  trait that makes them become frenzy.
     *
     *  \ingroup effects
     */
    public class CheckFrenzyEffect : NonBlockingEffect
    {
    }
}
