using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  An effect that grants an ability, with an optional value, to the cards that match the effects query for the
     *  given duration.
     *
     *  \ingroup effects
     */
    public class GrantAbilityEffect : NonBlockingEffect
    {
        public GrantableAbilityType GrantableAbilityType;
        /// <summary>
        /// Kept in Data under EffectValue.AbilityValue. It reads 0 when no value has been set.
        /// </summary>
        public int AbilityValue
        {
            get { return Data.GetValue(EffectValue.AbilityValue, 0); }
            set { Data.SetValue(EffectValue.AbilityValue, value); }
        }
        public EffectDuration Duration;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            // Only the field-backed values are reset here. A reused instance has no ability type
            // and a permanent duration.
            this.GrantableAbilityType = GrantableAbilityType.None;
            this.Duration = EffectDuration.Permanent;
            
            base.HandleReturnToPool(instanceManager);
        }
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // AbilityValue is not copied here, since it is stored in Data rather than in a field.
            this.GrantableAbilityType = ((GrantAbilityEffect) source).GrantableAbilityType;
            this.Duration = ((GrantAbilityEffect) source).Duration;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
