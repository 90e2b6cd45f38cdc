using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  A message effect that informs the client that all of the triggered ability runners have tried to resolve their
     *  abilities for a specific trigger.
     *
     *  Some effects still need to happen after this one resolves
     *  (such as increment sun effects) and some need to happen before (such as game over checks)
     *
     *  \ingroup effects
     */
    public class TriggeredAbilityEndEffect : NonBlockingEffect
    {
    }
}
