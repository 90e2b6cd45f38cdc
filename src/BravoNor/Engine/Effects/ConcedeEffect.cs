using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class ConcedeEffect : UnresolvableBlockingEffect
    {
    }
}
