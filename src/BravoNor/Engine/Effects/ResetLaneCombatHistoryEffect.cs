using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class ResetLaneCombatHistoryEffect : NonBlockingEffect
    {
    }
}
