using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class CreatedCardEffect : NonBlockingEffect
    {
    }
}
