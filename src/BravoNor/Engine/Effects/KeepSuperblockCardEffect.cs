using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Queries;

namespace BravoNor.Engine.Effects
{
    /*  This effect implies that the drawn superblock card should remain on the game after the superblock phase ends in
     *  the manner of having its draw pile source card removed from the game. If the draw source still exists, the card
     *  acts as a normal card and goes to the player's hand if they didn't play it.
     * 
     *  \ingroup effects
     */
    public class KeepSuperblockCardEffect : NonBlockingEffect
    {
        /// <summary>
        /// Id of the drawn superblock card to keep. -1 means no card is set, both at construction
        /// and after a pool reset.
        /// </summary>
        public int DrawnCardId = -1;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            this.DrawnCardId = -1;

            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // The cast throws if source is not a KeepSuperblockCardEffect.
            this.DrawnCardId = ((KeepSuperblockCardEffect) source).DrawnCardId;

            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
