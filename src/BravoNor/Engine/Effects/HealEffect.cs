using BravoNor.Engine.Queries;

namespace BravoNor.Engine.Effects
{
    /*  An effect that causes healing equal to its amount to happen to the targeted card's health. Healing is additive on
     *  the health of the same card.
     *
     *  \ingroup effects
     */
    public class HealEffect : NonBlockingEffect
    {
        /// <summary>
        /// Stored in Data under EffectValue.HealAmount. It reads 0 when never set.
        /// </summary>
        public int HealAmount
        {
            get { return Data.GetValue(EffectValue.HealAmount, 0); }
            set { Data.SetValue(EffectValue.HealAmount, value); }
        }

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);
            // Written after the base reset, so a reused heal starts at 0.
            this.HealAmount = 0;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.HealAmount = ((HealEffect) source).HealAmount;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
