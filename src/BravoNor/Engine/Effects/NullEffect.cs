using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  An "effect" that does nothing and never raises any events.
     *
     *  \ingroup effects
     */
    public class NullEffect : Effect
    {
        public override void Resolve()
        {
            // do nothing
        }

        /// <summary>
        /// Always reports resolved, so anything waiting on this effect never blocks on it.
        /// </summary>
        public override bool IsResolved()
        {
            return true;
        }
    }
}
