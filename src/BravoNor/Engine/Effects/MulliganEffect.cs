using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;
using BravoNor.Engine.Queries;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class MulliganEffect : NonBlockingEffect
    {
    }
}
