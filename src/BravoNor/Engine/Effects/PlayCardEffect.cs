/*
 * Records the ids of the targets chosen for a played card and the card's order in its target
 * location. The pool reset and the deep copy handle both before calling the base class.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using System.Collections.Generic;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class PlayCardEffect : NonBlockingEffect
    {
        public readonly List<int> SelectedTargetIds = new List<int>();
        public int OrderInTargetLocation;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.SelectedTargetIds.Clear();
            this.OrderInTargetLocation = 0;
            
            base.HandleReturnToPool(instanceManager);
        }
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.OrderInTargetLocation = ((PlayCardEffect) source).OrderInTargetLocation;

            // The list is readonly and reused across pool cycles, so it is cleared before
            // refilling; this keeps stale ids out and stops the copy from sharing the source's
            // list.
            this.SelectedTargetIds.Clear();
            this.SelectedTargetIds.AddRange(((PlayCardEffect) source).SelectedTargetIds);
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
