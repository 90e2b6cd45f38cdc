using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  An effect that represents the removal of a granted ability. This effect is used to end a granted ability
     *  on a card when an ability or some other effect requests that it should be removed.
     *
     *  \ingroup effects
     */
    public class RemoveGrantAbilityEffect : NonBlockingEffect
    {
        /// <summary>
        /// Which granted ability and duration to remove. A reused instance has None and Permanent.
        /// </summary>
        public GrantableAbilityType GrantableAbilityType;
        public EffectDuration Duration;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.GrantableAbilityType = GrantableAbilityType.None;
            this.Duration = EffectDuration.Permanent;
            
            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // Both values are copied before the base copy. The cast throws if source is another
            // effect type.
            this.GrantableAbilityType = ((RemoveGrantAbilityEffect) source).GrantableAbilityType;
            this.Duration = ((RemoveGrantAbilityEffect) source).Duration;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
