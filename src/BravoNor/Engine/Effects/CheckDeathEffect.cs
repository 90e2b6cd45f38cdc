using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates that entities that have a health that is dead need to be discarded/destroyed.
     *
     *  \ingroup effects
     */
    public class CheckDeathEffect : NonBlockingEffect
    {
    }
}
