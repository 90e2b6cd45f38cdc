using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  An effect that represents the removal of a permanent or temporary buff (or debuff) that matches a specific groupId
     *
     *  \ingroup effects
     */
    public class RemoveBuffEffect : NonBlockingEffect
    {
        /// <summary>
        /// Matched against the group id of the buff to remove. It is empty after a pool reset.
        /// </summary>
        public string GroupId;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);

            this.GroupId = string.Empty;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // string.Copy gives this effect its own string with the source's text.
            this.GroupId = string.Copy(((RemoveBuffEffect)source).GroupId);

            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
