/*
 * Carries which card stat to set and the value to set it to. The pool reset returns them to None
 * and 0, and the deep copy takes both from another SetStatEffect before calling the base class.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Effects
{
    public class SetStatEffect : NonBlockingEffect
    {
        public CardStat StatType;
        public int Value;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.StatType = CardStat.None;
            this.Value = 0;
            
            base.HandleReturnToPool(instanceManager);
        }
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            var setState = (SetStatEffect)source;
                
            this.StatType = setState.StatType;
            this.Value = setState.Value;
                
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
