using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  An effect that changes the sun cost of the cards that match the effects query by a delta, for the given
     *  duration. The group id allows the modification to be removed later.
     *
     *  \ingroup effects
     */
    public class ModifySunCostEffect : NonBlockingEffect
    {
        /// <summary>
        /// Signed change to sun cost. For example, -1 makes a 3-cost card cost 2.
        /// </summary>
        public int SunCostDelta;
        public EffectDuration BuffDuration;
        public string GroupId;
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.SunCostDelta = 0;
            this.BuffDuration = EffectDuration.Permanent;
            // A reused instance is permanent, has no group and a delta of 0.
            this.GroupId = string.Empty;
            
            base.HandleReturnToPool(instanceManager);
        }
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.SunCostDelta = ((ModifySunCostEffect) source).SunCostDelta;
            this.BuffDuration = ((ModifySunCostEffect) source).BuffDuration;
            // string.Copy gives this effect its own string instance, with the same text as the
            // source's group id.
            this.GroupId = string.Copy(((ModifySunCostEffect) source).GroupId);

            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
