using BravoNor.Engine.Queries;

namespace BravoNor.Engine.Effects
{
    /*  An effect that causes cards to play on the board. This will cause them to play into location determined by what
     *  the card needs to go to. If this is a plant card on the zombie side, it will go to the plant location. Note that
     *  based on the player who this card was created from, the card will always know which location it should be played
     *  to, and no reordering takes place afterwards.
     *
     *  \ingroup effects
     */
    public class MoveCardToLanesEffect : NonBlockingEffect
    {
        /// <summary>
        /// Position the card takes in its lane. No reordering happens afterwards, so this is its
        /// final position. It is 0 on a reused instance.
        /// </summary>
        public int OrderInLane;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);
            
            this.OrderInLane = 0;
        }
        
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // The cast throws if source is another effect type.
            this.OrderInLane = ((MoveCardToLanesEffect) source).OrderInLane;
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
