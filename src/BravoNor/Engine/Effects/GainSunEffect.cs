using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  An effect that causes the sun total of the player to increase by a certain amount. This will cause a
     *  **DecrementSunComponent** or **IncrementSunComponent** with a certain duration (or permanent) to be attached to
     *  the SunComponent. This may not need an amount as a component may also mean that the user remains blocked on
     *  selecting cards, and the total 'gained' is just whatever the current max is.
     *
     *  \ingroup effects
     */
    public class GainSunEffect : NonBlockingEffect
    {
        public EffectDuration Duration;
        public int Amount;
        /// <summary>
        /// Group id for the gained sun. It is empty on a reused instance.
        /// </summary>
        public string GroupId;
        public ActivationTime ActivationTime;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);

            this.Amount = 0;
            // Pool defaults: a reused instance is permanent and immediate, has no group and gains
            // 0 sun.
            this.Duration = EffectDuration.Permanent;
            this.GroupId = string.Empty;
            this.ActivationTime = ActivationTime.Immediate;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);

            var gainSunEffect = ((GainSunEffect) source);
            this.Amount = gainSunEffect.Amount;
            this.Duration = gainSunEffect.Duration;
            // GroupId is copied by reference, and strings are immutable, so later assignments to
            // the source's field never reach the copy.
            this.GroupId = gainSunEffect.GroupId;
            this.ActivationTime = gainSunEffect.ActivationTime;
        }
    }
}
