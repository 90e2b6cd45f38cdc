/*
 * Accepts a play only if every target is a lane where the playing card's owner may place it. It
 * reads the card's Owner, then uses each target's Lane to look up the fighters that owner already
 * has there. A null fighter list means the lane is open; otherwise the fighter count, a duplicate
 * entity id and the Teamup ability decide. On rejection it returns false without adding any entry
 * to errors.
 */
namespace BravoNor.Core.Utilities
{
    using System.Collections.Generic;
    using Engine;
    using Engine.Components;
    using Engine.Dtos;

    public class OpenLaneValidator : Validator, Poolable
    {
        [Inject]
        public EntityModel EntityModel
        {
            private get;
            set;
        }

        public bool Validate(Play play, PoolableList<ServiceFailure> errors)
        {
            var cardEntity = this.EntityModel.GetEntityById(play.CardId);
            var owner = cardEntity.GetComponent<Owner>();
            if (owner == null)
            {
                // Without an Owner the card cannot be matched to either side of a lane, so the
                // play is rejected.
                return false;
            }

            var ownerId = owner.OwnerId;

            // A play with no targets never enters the loop and passes.
            foreach (var targetId in play.Targets)
            {
                var targetEntity = this.EntityModel.GetEntityById(targetId);
                var lane = targetEntity.GetComponent<Lane>();

                if (!this.IsValidLane(lane, cardEntity, ownerId))
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsValidLane(Lane lane, Entity cardEntity, int cardOwnerId)
        {
            if (lane == null)
            {
                // A target without a Lane component is not a lane, so the play is rejected.
                return false;
            }

            var fighterIds = lane.GetFightersForPlayer(cardOwnerId);

            if (fighterIds == null)
            {
                // A null fighter list means the owner has no fighters in this lane yet, so the
                // lane is open.
                return true;
            }

            return this.IsValidCardForOtherFightersInLane(cardEntity, fighterIds);
        }

        /// <summary>
        /// Example: the lane holds one fighter with Teamup and the card lacks it, which is valid
        /// through the last line; the lane holds one fighter without Teamup and the card lacks it
        /// too, which is invalid.
        /// </summary>
        private bool IsValidCardForOtherFightersInLane(Entity cardEntity, IList<int> fighterIds)
        {
            // Cant have 2 lane assistant -> Not valid
            if (fighterIds.Count >= 2)
            {
                return false;
            }

            // Cant have 2 copies of the same lane assistant -> Not valid
            if (fighterIds.Contains(cardEntity.Id))
            {
                return false;
            }
            
            // If the card is a lane assistant -> valid
            if (EntityUtils.HasGrantableAbility<Teamup>(cardEntity)) 
            {
                return true;
            }
            
            // If the card is not a lane assistant but is in a lane with a lane 
            // assistant -> valid
            return EntityUtils.HasGrantableAbility<Teamup>(this.EntityModel.GetEntityById(fighterIds[0]));
        }

        /// <summary>
        /// Nothing to reset, because the validator keeps no state between calls.
        /// </summary>
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        }
    }
}
