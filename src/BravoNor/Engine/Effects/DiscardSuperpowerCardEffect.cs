/*
 * Names a superpower pool and a discard pile by id, both -1 by default. The pool reset calls the
 * base class first and then restores the ids, while the deep copy sets the ids before calling the
 * base class.
 */
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class DiscardSuperpowerCardEffect : NonBlockingEffect
    {
        public int SuperpowerPoolId = -1;
        public int DiscardPileId = -1;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);

            this.SuperpowerPoolId = -1;
            this.DiscardPileId = -1;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // The cast throws if source is not a DiscardSuperpowerCardEffect.
            this.SuperpowerPoolId = ((DiscardSuperpowerCardEffect) source).SuperpowerPoolId;
            this.DiscardPileId = ((DiscardSuperpowerCardEffect) source).DiscardPileId;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
