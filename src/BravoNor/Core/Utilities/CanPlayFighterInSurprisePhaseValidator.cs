/*
 * Lets a fighter card through only when the card is a fighter and the playing player's entity
 * exists and carries CanPlayFighterInSurprisePhase. Both kinds of failure add the same
 * INVALID_CARD_ID error.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using strange.extensions.injector;

namespace BravoNor.Core.Utilities
{
    public class CanPlayFighterInSurprisePhaseValidator : Validator, Poolable
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }

        public bool Validate(Play play, PoolableList<ServiceFailure> errors)
        {
            int cardId = play.CardId;
            bool result;
            if (!this.CardTypeUtils.IsFighterCard(cardId))
            {
                errors.Add(ServiceFailure.INVALID_CARD_ID);
                result = false;
            }
            else
            {
                Entity playerEntity = this.EntityModel.GetEntityById(play.PlayerId);
                // An unknown player id gives a null entity, which counts as a failure instead of
                // throwing.
                result = (playerEntity != null && playerEntity.HasComponent<CanPlayFighterInSurprisePhase>());
                if (!result)
                {
                    errors.Add(ServiceFailure.INVALID_CARD_ID);
                }
            }
            return result;
        }

        // no-op
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        
        }
    }
}
