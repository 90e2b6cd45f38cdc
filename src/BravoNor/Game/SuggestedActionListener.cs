/*
 * Reports whether the player followed one suggested action described by Config, as a single funnel
 * telemetry event. Start subscribes to four signals: card played, end turn, keep superblock and
 * play superblock. Whichever fires first completes the event with a taken or not-taken result and
 * removes all four listeners, so each Start yields one report. Only a played card is judged
 * against the suggestion; ending the turn or keeping the superblock card counts as not taken, and
 * playing the superblock card counts as taken.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Core.Utilities;
using BravoNor.Progression;
using System;

namespace BravoNor.Game
{
    public class SuggestedActionListener
    {
        /// <summary>
        /// Set by the creator before Start. CompleteEvent reads its EventId, and IsActionTaken
        /// reads its card, lane type and lane order.
        /// </summary>
        public SuggestedActionTelemetryConfig Config;

        [Inject]
        public CardGuidFinder CardGuidFinder { private get; set; }
        [Inject]
        public FunnelProgressTracker Tracker { private get; set; }
        [Inject]
        public EntityUtils EntityUtils { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public EntityDraggedToPlaySuccessSignal PlayCardSignal { private get; set; }

        [Inject]
        public EndTurnSignal EndTurnSignal { private get; set; }

        [Inject]
        public KeepSuperblockCardSignal KeepSuperblockCardSignal { private get; set; }

        [Inject]
        public PlaySuperblockCardSignal PlaySuperblockCardSignal { private get; set; }
                
        public void Start()
        {
            PlayCardSignal.AddListener(HandleCardPlayed);
            EndTurnSignal.AddListener(HandleEndedTurn);
            KeepSuperblockCardSignal.AddListener(HandleKeepSuperblock);
            PlaySuperblockCardSignal.AddListener(HandlePlaySuperblock);
        }

        private void HandleKeepSuperblock(EntityGestureData gestureData)
        {
            // Keeping the superblock card counts as not taken, whatever the gesture holds.
            CompleteEvent(false);
        }

        private void HandlePlaySuperblock(EntityGestureData gestureData)
        {
            // Playing the superblock card counts as taken without looking at the gesture.
            CompleteEvent(true);
        }

        private void HandleEndedTurn(PlayType playType)
        {
            CompleteEvent(false);
        }

        private void HandleCardPlayed(EntityGestureData gestureData)
        {
            // A played card is the only event whose result depends on the gesture data.
            var actionTaken = IsActionTaken(gestureData);

            CompleteEvent(actionTaken);
        }

        private void CompleteEvent(bool actionTaken)
        {
            // EventId is stored as an int and cast back to the funnel event enum the tracker
            // expects.
            var eventId = (CopernicusEvents.CopernicusFunnelEventsVersionThree)Config.EventId;
            Logger.LogDebug("GAME", "Suggested Action " + eventId + ":" + actionTaken);
            Tracker.CompleteEvent(eventId, actionTaken);
            // Unsubscribing here makes this the last signal the listener reacts to.
            RemoveListeners();
        }

        private bool IsActionTaken(EntityGestureData gestureData)
        {
            var cardAssetId = CardGuidFinder.GetAssetId(gestureData.SourceEntity);
            // The card must match; the lane type and lane order are checked only when they are not
            // None (lane type) or Any (order).
            var actionTaken = cardAssetId == Config.CardGuid;

            if (Config.LaneType != Engine.Components.LaneType.None)
            {
                var lane = EntityUtils.GetLaneType(gestureData.TargetEntity);
                // The lane type is taken from the drop target, not from the card.
                actionTaken = actionTaken && lane == Config.LaneType;
            }

            if (Config.LaneOrder != Engine.Components.LaneOrder.Any)
            {
                // Checked only when an order is required, and it can only narrow a result that
                // already matched.
                var correctPosition = CardIsInCorrectPosition(gestureData);
                actionTaken = actionTaken && correctPosition;
            }

            return actionTaken;
        }

        private bool CardIsInCorrectPosition(EntityGestureData gestureData)
        {
            var ownerId = EntityUtils.GetOwnerId(gestureData.SourceEntity);
            // Counts only the fighters belonging to the card's owner in the target lane.
            var fightersInLane = EntityUtils.GetNumFightersInLaneForPlayer(gestureData.TargetEntity, ownerId);
            if (fightersInLane < 2)
            {
                return false; // can't place in the middle if there is only one fighter in the lane
            }
            // The configured LaneOrder's integer value is compared directly with the drop order.
            // For example, a LaneOrder that converts to 1 passes only when OrderInTargetLocation
            // is 1.
            return (int)Config.LaneOrder == gestureData.OrderInTargetLocation;
        }

        private void RemoveListeners()
        {
            PlayCardSignal.RemoveListener(HandleCardPlayed);
            EndTurnSignal.RemoveListener(HandleEndedTurn);
            KeepSuperblockCardSignal.RemoveListener(HandleKeepSuperblock);
            PlaySuperblockCardSignal.RemoveListener(HandlePlaySuperblock);
        }
    }
}
