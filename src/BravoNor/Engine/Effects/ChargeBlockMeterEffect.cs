using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  Increases the super block meter of the player specified in the effect by the specified amount. Note that the charge
     *  amount does not increase the actual meter itself, only the meter of the player when the meter is being calculated.
     *
     *  A charge block meter effect without a player id will not go through the effect pipeline, but will be directly
     *  parsed to the WorldController to find it.
     *
     *  \ingroup effects
     */
    public class ChargeBlockMeterEffect : NonBlockingEffect
    {
        public int ChargeAmount;

        /// <summary>
        /// Zeroed so a reused instance adds nothing to the meter until it is set again.
        /// </summary>
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.ChargeAmount = 0;
            
            base.HandleReturnToPool(instanceManager);
        }
        
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // The cast throws if source is another effect type. Only the amount is copied here,
            // and everything else is left to the base copy.
            this.ChargeAmount = ((ChargeBlockMeterEffect) source).ChargeAmount;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
