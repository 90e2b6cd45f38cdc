/*
 * Describes creating some number of cards with a given card guid in a deck, at a chosen position.
 * The pool reset restores -1, 0 and Top, and the deep copy carries all three over before the base
 * class copies its own state.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class CreateCardInDeckEffect : NonBlockingEffect
    {
        /// <summary>
        /// The initializer and the pool reset both use -1, so a new instance and a reused one start
        /// alike.
        /// </summary>
        public int CardGuid = -1;
        public int AmountToCreate;
        public DeckPosition DeckPosition;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.CardGuid = -1;
            this.AmountToCreate = 0;
            this.DeckPosition = DeckPosition.Top;
            
            base.HandleReturnToPool(instanceManager);
        }
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            this.CardGuid = ((CreateCardInDeckEffect) source).CardGuid;
            this.AmountToCreate = ((CreateCardInDeckEffect) source).AmountToCreate;
            this.DeckPosition = ((CreateCardInDeckEffect) source).DeckPosition;

            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
