using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  An effect that represents damage that has been redirected to a specific card entity
     *
     *  \ingroup effects
     */
    public class RedirectedDamageEffect : DamageEffect, RedirectedEffect
    {
        /// <summary>
        /// Id of the source the damage originally came from. It is -1 when not set.
        /// </summary>
        public int OriginalSource = -1;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.OriginalSource = -1;
            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // Only OriginalSource is handled here. The damage fields are copied by DamageEffect.
            this.OriginalSource = ((RedirectedDamageEffect) source).OriginalSource;
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
