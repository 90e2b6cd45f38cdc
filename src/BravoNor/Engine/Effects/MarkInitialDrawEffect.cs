using BravoNor.Engine.Records;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class MarkInitialDrawEffect : NonBlockingEffect
    {
    }
}
