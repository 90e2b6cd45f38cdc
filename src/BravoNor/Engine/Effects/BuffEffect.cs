using System;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Effects
{
    /*  An effect that causes an increase to the attack and defense of all cards that match its affects query. This will
     *  cause the card or cards to gain one **BuffComponent**. Buff components are removed at the end of the turn.
     *
     *  \ingroup effects
     */
    public class BuffEffect : NonBlockingEffect
    {
        public int AttackDelta
        {
            get { return Data.GetValue(EffectValue.AttackBuffAmount, 0); }
            set
            {
                Data.SetValue(EffectValue.AttackBuffAmount, value);
                Data.SetValue(EffectValue.TotalBuffAmount, AttackDelta + HealthDelta);
            }
        }
        public int HealthDelta
        {
            get { return Data.GetValue(EffectValue.HealthBuffAmount, 0); }
            set
            {
                Data.SetValue(EffectValue.HealthBuffAmount, value);
                Data.SetValue(EffectValue.TotalBuffAmount, AttackDelta + HealthDelta);
            }
        }
        public EffectDuration BuffDuration;
        public string GroupId;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.AttackDelta = 0;
            this.HealthDelta = 0;
            this.BuffDuration = EffectDuration.Permanent;
            this.GroupId = String.Empty;
            
            base.HandleReturnToPool(instanceManager);
        }
        
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.AttackDelta = ((BuffEffect) source).AttackDelta;
            this.HealthDelta = ((BuffEffect) source).HealthDelta;
            this.BuffDuration = ((BuffEffect) source).BuffDuration;
            this.GroupId = ((BuffEffect) source).GroupId == null ? null : String.Copy(((BuffEffect) source).GroupId);
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
