using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  The effect is checked every time card gains an **RedirectAbilityComponent** and will only match while the redirect is active
     *
     *  \ingroup effects
     */
    public class RedirectAbilityStartEffect : NonBlockingEffect
    {
        /// <summary>
        /// Both ids use -1 for not set, when constructed and after a pool reset.
        /// </summary>
        public int AbilityGroupId = -1;
        public int OriginalSourceId = -1;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.AbilityGroupId = -1;
            this.OriginalSourceId = -1;

            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // The cast throws if source is a different effect type.
            this.AbilityGroupId = ((RedirectAbilityStartEffect) source).AbilityGroupId;
            this.OriginalSourceId = ((RedirectAbilityStartEffect) source).OriginalSourceId;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
