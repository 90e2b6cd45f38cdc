/*
 * A blocking effect that carries the id of the card drawn for the superblock phase. The pool reset
 * sets the id to -1 and the deep copy takes it from the source, each before the base class runs.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class SuperblockPhaseBlockingEffect : BlockingEffect
    {
        public int DrawnCardId;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.DrawnCardId = -1;

            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.DrawnCardId = ((SuperblockPhaseBlockingEffect)source).DrawnCardId;

            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
