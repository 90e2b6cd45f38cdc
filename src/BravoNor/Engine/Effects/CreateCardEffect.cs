using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  An effect that creates a new card is deserialized onto the game state. The below 'cardguid' is how the server
     *  tells the client what that card is. The client is responsible for mapping a present card guid in its base set
     *  to a card entity.
     *
     *  There can be blocking and non blocking CardCreated effects that are dependent on this effect existing (or in most
     *  cases visually being on the screen) that should be sequenced either prior to this effect, or after (with a
     *  blocking effect or NonBlockingOrder component).
     *
     *  This is an abstraction that maps cleanly to cards, but it can be used for any kind of entity that needs to tbe
     *  created dependently. This could be an ability, or a tile in a lane, or a consequence of some other effect.
     *
     *  \ingroup effects
     */
    public class CreateCardEffect : NonBlockingEffect
    {
        /// <summary>
        /// Guid the client maps to a card in its base set. It is -1 on an instance that came back
        /// from the pool.
        /// </summary>
        public int CardGuid;
        public bool ForceFaceDown;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            // The base reset runs first, then CardGuid goes to -1 and face-down forcing is
            // switched off.
            base.HandleReturnToPool(instanceManager);

            this.CardGuid = -1;
            this.ForceFaceDown = false;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);

            // Both values come from a cast of the same source, and a source of any other type
            // throws InvalidCastException.
            this.CardGuid = ((CreateCardEffect) source).CardGuid;
            this.ForceFaceDown = ((CreateCardEffect)source).ForceFaceDown;
        }
    }
}
