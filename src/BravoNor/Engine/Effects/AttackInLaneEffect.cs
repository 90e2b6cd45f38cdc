/*
 * Carries the damage amount and fighter flag for an attack in a lane. The pool reset clears both
 * to 0 and false, and the deep copy takes both from the source; each then hands off to the base
 * class.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class AttackInLaneEffect : NonBlockingEffect
    {
        public int DamageAmount;
        public bool AttackAsFighter;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.DamageAmount = 0;
            this.AttackAsFighter = false;
            
            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // The cast also accepts subclasses such as ExtraAttackInLaneEffect, but it throws for
            // any other effect type.
            var attackInLaneEffect = (AttackInLaneEffect) source;
            this.DamageAmount = attackInLaneEffect.DamageAmount;
            this.AttackAsFighter = attackInLaneEffect.AttackAsFighter;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
