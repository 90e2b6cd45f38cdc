using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  An effect that represents the removal of a modify sun cost effect that matches a specific groupId
     *
     *  \ingroup effects
     */
    public class RemoveModifySunCostEffect : NonBlockingEffect
    {
        /// <summary>
        /// Group id of the sun cost change to remove. It is empty after a pool reset.
        /// </summary>
        public string GroupId;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);
            
            this.GroupId = string.Empty;
        }
        
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // Copied with string.Copy, so this effect holds its own string instance.
            this.GroupId = string.Copy(((RemoveModifySunCostEffect) source).GroupId);
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
