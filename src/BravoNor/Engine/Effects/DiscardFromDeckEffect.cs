/*
 * Names the deck to discard from and the discard pile to send cards to, both by entity id. Both
 * ids are -1 on creation and after a pool reset, and the deep copy takes both from the source
 * before calling the base class.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class DiscardFromDeckEffect : NonBlockingEffect
    {
        public int DeckId = -1;
        public int DiscardPileId = -1;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.DeckId = -1;
            this.DiscardPileId = -1;
            
            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.DeckId = ((DiscardFromDeckEffect) source).DeckId;
            this.DiscardPileId = ((DiscardFromDeckEffect) source).DiscardPileId;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
