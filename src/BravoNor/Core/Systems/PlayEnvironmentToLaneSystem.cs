/*
 * Plays an environment card from its hand into the lane given as the first selected target of a
 * PlayCardEffect. The card leaves the hand, any environment already in the lane goes to its
 * owner's discard pile, and then the new card either takes the lane or, when the lane cancels
 * environments on play, is discarded as well. A PlayEnvironmentRecord captures the card, hand,
 * lane and replaced environment. Effects whose target lacks an Environment component are ignored.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems {
    public class PlayEnvironmentToLaneSystem : EffectSystem {
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public History History { private get; set; }
        [Inject]
        public HandModifier HandModifier { private get; set; }
        [Inject]
        public DiscardPileModifier DiscardPileModifier { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<PlayCardEffect>(ProcessEffect);
        }

        private void ProcessEffect(PlayCardEffect playCardEffect) {
            var environment = Model.GetEntityById(playCardEffect.TargetId);
            if (environment.HasComponent<Environment>())
            {
                PlayEnvironment(playCardEffect, environment);
            }
        }

        private void PlayEnvironment(PlayCardEffect playCardEffect, Entity environment) {
            // The hand id and the lane's current environment id are read before anything changes,
            // so the record reports the state from before the play.
            int handId = HandUtils.GetContainingHandId(environment);
            var lane = Model.GetEntityById(playCardEffect.SelectedTargetIds[0]);
            var laneComponent = lane.GetComponent<Lane>();
            int overwrittenEnvironmentId = laneComponent.EnvironmentId;

            RemoveCardFromHand(environment, handId);
            // DiscardEnvironment does not clear lane.EnvironmentId, so ShouldCancelOut still sees
            // the old id when it calls HasEnvironment.
            DiscardEnvironment(overwrittenEnvironmentId);
            bool isCancelledOut = PutEnvironmentInLane(environment, laneComponent, lane);

            PlayEnvironmentRecord record = History.AddRecord<PlayEnvironmentRecord>();
            record.CardId = environment.Id;
            record.HandId = handId;
            record.LaneId = lane.Id;
            record.OverwrittenEnvironmentId = overwrittenEnvironmentId;
            record.IsCancelledOut = !isCancelledOut;
        }

        private void RemoveCardFromHand(Entity cardEntity, int handId) {
            var hand = Model.GetEntityById(handId);
            HandModifier.RemoveCard(hand, cardEntity);
        }

        private bool PutEnvironmentInLane(Entity environment, Lane lane, Entity laneEntity) {
            bool shouldCancelOut = ShouldCancelOut(lane);
            if (shouldCancelOut)
            {
                DiscardEnvironment(environment.Id);
                // On cancel-out both the old and the new card end in discard piles and the lane is
                // left empty, marked by -1.
                lane.EnvironmentId = -1;
            }
            else
            {
                var laneElement = environment.GetOrAddComponent<LaneElement>();
                laneElement.LaneIds.Add(laneEntity.Id);
                lane.EnvironmentId = environment.Id;
            }
            return !shouldCancelOut;
        }

        private static bool ShouldCancelOut(Lane lane) {
            return lane.CancelsEnvironmentOnPlay && lane.HasEnvironment();
        }

        private void DiscardPreviousEnvironment(Lane lane) {
            DiscardEnvironment(lane.EnvironmentId);
            lane.EnvironmentId = -1;
        }

        private void DiscardEnvironment(int environmentId) {
            // -1 means no environment, so playing into an empty lane discards nothing here.
            if (-1 != environmentId)
            {
                var environment = Model.GetEntityById(environmentId);
                int ownerId = environment.GetComponent<Owner>().OwnerId;
                var owner = Model.GetEntityById(ownerId);
                // The pile is the one associated with the card's owner, read through its Owner
                // component.
                int discardPileId = DiscardPileAssociation.GetAssociatedDiscardPileId(owner);

                //Remove LaneElement now or CardResetSystem will complain.
                environment.RemoveComponent<LaneElement>();

                DiscardPileModifier.AddCard(environmentId, discardPileId);
            }
        }
    }
}
