using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  A non-blocking effect that matches the effect query and instructs that the relevant entities should gain an extra
     *  attack when possible.
     *
     *  Each card handles the trigger in their own way. Peashooter for example can resolve the entire effect in one
     *  resolution state, whilst Wallnut will only block when the card attempts to use the extra attack.
     *
     *  \ingroup effects
     */
    public class ExtraAttackEffect : NonBlockingEffect
    {
    }
}
