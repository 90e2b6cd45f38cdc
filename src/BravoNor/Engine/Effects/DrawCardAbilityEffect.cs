/*
 * Carries how many cards an ability draws. The pool reset sets the count back to 0 and the deep
 * copy takes it from the source, each before the base class does its part.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class DrawCardAbilityEffect : NonBlockingEffect
    {
        public int DrawAmount;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.DrawAmount = 0;

            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.DrawAmount = ((DrawCardAbilityEffect) source).DrawAmount;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
