/*
 * Names, by id, the discard pile that cards move to. The id is -1 on creation and after a pool
 * reset, and the deep copy sets it only after the base class has copied its own state.
 */
using BravoNor.Engine.Queries;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class MoveToDiscardPileEffect : NonBlockingEffect
    {
        public int DiscardPileId = -1;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);

            this.DiscardPileId = -1;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);
            this.DiscardPileId = ((MoveToDiscardPileEffect) source).DiscardPileId;
        }
    }
}
