/*
 * Turns a superblock phase start record into queued animations, then either opens the superblock
 * phase for input or closes it automatically. The queue receives, in order: a finish-block
 * animation for the record's player, the superpower draw animation for the record's card, a
 * play-now-or-later message when it applies, and a start-sub-turn animation for the local or
 * opponent superblock phase. Auto-closing queues an action that dispatches
 * KeepSuperblockCardSignal when it is reached. Otherwise PlaySuperblockPhaseStartSignal is
 * dispatched at once, while the queued animations are still pending. ShouldAutoEnd is called twice
 * for the same player, so the tooltip, the message and the auto-close follow one decision.
 */
using Assets.Scripts.Game;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Game
{
    public class SuperBlockPhaseStartRecordProcessor
    {
        [Inject]
        public PlaySuperblockPhaseStartSignal PlaySuperblockPhaseStartSignal { private get; set; }

        [Inject]
        public KeepSuperblockCardSignal KeepSuperblockCardSignal { private get; set; }

        [Inject]
        public PlayCache PlayCache { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public EffectAnimationQueue EffectAnimationQueue { private get; set; }
        
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }
        
        [Inject]
        public DrawSuperpowerAnimationFactory SuperpowerAnimationFactory { private get; set; }

        [Inject]
        public EntityViewMapper ViewMapper { private get; set; }
        
        public void ProcessPlaySuperblockPhaseStartRecord(PlaySuperblockPhaseStartRecord record)
        {
            // Draw animations are queued before the phase animations, so the card appears before
            // the sub-turn changes.
            AddDrawAnimation(record);
            AddPhaseAnimations(record);
        }

        private void AddPhaseAnimations(EffectRecord record)
        {
            var isLocal = IsRecordForLocalPlayer(record);

            // Which superblock sub-turn begins depends only on whether the record's player is
            // local.
            SubTurn playPhaseSubTurn = (isLocal) ? SubTurn.LocalSuperblockPhase : SubTurn.OpponentSuperblockPhase;
            
            AddStartSubTurnStateAnimation(playPhaseSubTurn);
            StartOrSkipSuperBlockPhase(isLocal);
        }

        private void AddDrawAnimation(PlaySuperblockPhaseStartRecord record)
        {
            // The hand view is found by the record's HandId; its superblock hand provides the draw
            // target, the tooltip and the message config.
            HandView handView = ViewMapper.GetViewObject<HandView>(record.HandId);
            var superblockHand = handView.GetSuperblockHand();

            var drawCardAnimation = SuperpowerAnimationFactory.Create(superblockHand, record.CardId);

            // The finish-block animation goes into the queue ahead of the draw animation.
            AddFinishBlockAnimation(record.PlayerId);
            AddAnimationsForBlock(record.PlayerId, drawCardAnimation, superblockHand);
        }

        private void StartOrSkipSuperBlockPhase(bool isLocal)
        {
            if (ShouldAutoEnd(isLocal))
            {
                var closeActionSubTurn =
                    EffectAnimationFactory.CreateEffectAnimation<ExecuteActionEffectAnimation>();
                // Deferred through the queue, so the keep is signalled only after the earlier
                // animations. Because the gesture data is empty, listeners such as
                // SuggestedActionListener, which ignore the gesture on a keep, still report not
                // taken.
                closeActionSubTurn.Action = () => KeepSuperblockCardSignal.Dispatch(new EntityGestureData { });
                EffectAnimationQueue.AddAnimation(closeActionSubTurn);
            }
            else
            {
                // Sent immediately rather than queued, unlike the auto-close path.
                PlaySuperblockPhaseStartSignal.Dispatch();
            }
        }

        private bool IsRecordForLocalPlayer(EffectRecord record)
        {
            return GameModel.IsLocalPlayer(record.PlayerId);
        }

        private void AddStartSubTurnStateAnimation(SubTurn newPhase)
        {
            var newTurnPhaseAnimation = EffectAnimationFactory.CreateEffectAnimation<StartSubTurnStateAnimation>();

            newTurnPhaseAnimation.NewTurnState = newPhase;

            EffectAnimationQueue.AddAnimation(newTurnPhaseAnimation);
        }

        private bool ShouldAutoEnd(bool isLocal)
        {
            // For example, with the flag on, the phase belonging to the local player and no
            // playable cards in PlayCache, this returns true; an opponent's phase never auto-ends.
            var shouldAutoEndSubturn = this.GameConfig.GamePaceConfig.ShouldAutoEndSuperBlockPhase;
            return shouldAutoEndSubturn // flag is on
                   && isLocal // only for local player
                   && !this.PlayCache.HasPlayableCards(); // cannot play anything
        }

        private void AddFinishBlockAnimation(int playerId)
        {
            var finishBlock = EffectAnimationFactory
                .CreateEffectAnimation<FinishBlockAnimation>();
            finishBlock.PlayerId = playerId;
            EffectAnimationQueue.AddAnimation(finishBlock);
        }

        /// <param name="playerId">The player for whom we are playing these animations</param>
        /// <param name="drawCardAnimation">The main "card pops out" animation</param>
        private void AddAnimationsForBlock(int playerId, RegularDrawSuperpowerAnimation drawCardAnimation,
            SuperblockHandView superblockHandView)
        {
            var isLocal = GameModel.IsLocalPlayer(playerId);

            var shouldAutoEndThisSubTurn = ShouldAutoEnd(isLocal);
            
            // True only for the local player's phase when it will not auto-end; only then are the
            // tooltip and the play-now-or-later message added.
            var wasNotInProgress = isLocal && !shouldAutoEndThisSubTurn;

            if (wasNotInProgress)
            {
                // The tooltip is attached before the animation is queued, so it is in place when
                // the draw plays.
                drawCardAnimation.SetToolTip(superblockHandView.GetToolTip());
            }

            EffectAnimationQueue.AddAnimation(drawCardAnimation);
            if (wasNotInProgress)
            {
                // Queued after the draw animation, so the message follows the card.
                AddPlayNowOrLaterAnimation(superblockHandView);
            }
        }

        private void AddPlayNowOrLaterAnimation(SuperblockHandView superblockHandView)
        {
            // The message object comes from the superblock hand's bubble config and is shown by
            // the queued alert.
            GameObject textObject = superblockHandView.GetMessageBubbleConfig().PlayNowOrLater;
            var alertEffectAnimation =
                EffectAnimationFactory.CreateEffectAnimation<PlayOrKeepEffectAnimation>();
            alertEffectAnimation.TextObject = textObject;
            EffectAnimationQueue.AddAnimation(alertEffectAnimation);
        }
    }
}
