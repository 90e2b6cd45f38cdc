/*
 * Checks a play against the hand of the player making it, adding CardNotInHand to the errors when
 * that check fails.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// The card played must be in the hand of the player who plays it.
    /// </summary>
    public class CardInHandValidator : Validator
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public bool Validate(Play play, PoolableList<ServiceFailure> errors)
        {
            Entity player = EntityModel.GetEntityById(play.PlayerId);
            Entity hand = player == null ? null : PlayerUtils.GetHandEntityFromPlayer(player, EntityModel);
            // A missing player or hand fails the same way a card absent from the hand does.
            if (hand == null || !hand.GetComponent<Hand>().CardIds.Contains(play.CardId))
            {
                errors.Add(ServiceFailure.CardNotInHand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// There is no per-play state to clear before pooling.
        /// </summary>
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        }
    }
}
