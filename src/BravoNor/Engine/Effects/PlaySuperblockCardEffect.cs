using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Queries;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class PlaySuperblockCardEffect : NonBlockingEffect
    {
    }
}
