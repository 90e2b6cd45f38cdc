/*
 * Holds the deck position a card returns to. The pool reset sets it back to Top, and the deep copy
 * takes it from the source before the base class copies the rest.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class ReturnCardToPlayersDeckEffect : NonBlockingEffect
    {
        public DeckPosition DeckPosition;
        
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.DeckPosition = DeckPosition.Top;
            
            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.DeckPosition = ((ReturnCardToPlayersDeckEffect) source).DeckPosition;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
