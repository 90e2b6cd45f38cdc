/*
 * Turns a discard-from-play record into queued animations. ProcessRecord first searches the
 * history from the current position for a triggered ability start record. If the first one found
 * has the discarded card as its source, it is handled as an on-death ability: the start record and
 * its ability group's records are marked processed, then a remove-from-lane animation, the ability
 * animation and a death-trigger destroy animation are queued in that order. Otherwise a plain
 * destroy animation is queued. If the ability records reference cards that need loading, history
 * processing is paused until the load task calls PostProcessRecord, which resumes it.
 */
namespace BravoNor.Game
{
    using System.Collections.Generic;
    using BravoNor.Engine;
    using BravoNor.Engine.Records;
    
    public class DiscardFromPlayRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue EffectAnimationQueue { private get; set; }

        [Inject]
        public TriggeredAbilityAnimationFactory TriggeredAbilityAnimationFactory { private get; set; }

        [Inject]
        public HistoryProcessorModel HistoryProcessorModel { private get; set; }

        [Inject]
        public HistoryFilter HistoryFilter { private get; set; }
        
        [Inject]
        public HistoryCreatedCardFinder HistoryPreloadCardFinder { private get; set; }
        
        [Inject]
        public LoadCardsTaskFactory LoadCardsTaskFactory { private get; set; }

        /// <summary>
        /// Exactly one of the two paths runs, so each discarded card gets one destroy-style
        /// animation: either the death-trigger variant after its ability, or the plain one.
        /// </summary>
        public virtual void ProcessRecord(DiscardFromPlayRecord record)
        {
            int destroyedCardId = record.TargetId;

            bool createdOnDeathAnimation = AttemptToAnimateOnDeathAbility(destroyedCardId);

            if(!createdOnDeathAnimation)
            {
                AddDestroyCardAnimation(destroyedCardId, record.WasFaceDown);
            }
        }

        private bool AttemptToAnimateOnDeathAbility(int destroyedCardId)
        {
            int currentPosition = HistoryProcessorModel.CurrentPositionInHistory;

            // The found position is read from HistoryFilter.FoundPositionInHistory rather than
            // returned, so it is read right after this search and before any other filter call.
            var abilityStart = HistoryFilter.FindFirstRecordOfType<TriggeredAbilityStartRecord>(currentPosition);
            int abilityStartPosition = HistoryFilter.FoundPositionInHistory;

            // No triggered ability start anywhere ahead in the history means the discard is
            // animated as a plain destroy.
            if(abilityStart == null)
            {
                return false;
            }

            int sourceId = abilityStart.GetInt(RecordKey.SourceId);
            int abilityGroupId = abilityStart.GetInt(RecordKey.AbilityGroupId);

            // Only the first start record found is checked; if its source is another card, this
            // discard takes the plain path even when a later start record belongs to it.
            if(destroyedCardId != sourceId)
            {
                return false;
            }

            // The start record is marked processed here because this processor builds its
            // animation itself.
            HistoryProcessorModel.MarkRecordAsProcessed(abilityStart);

            CreateSequenceForOnDeathAbility(destroyedCardId, abilityStartPosition, abilityGroupId);

            return true;
        }

        private void CreateSequenceForOnDeathAbility(int destroyedCardId, int abilityStartPosition, int abilityGroupId)
        {
            // Records are gathered from the position just after the start record, filtered by the
            // destroyed card and the ability group id.
            List<Engine.Record> abilityRecords = HistoryFilter.FilterRecordsByAbilityGroupId(destroyedCardId, abilityStartPosition + 1, abilityGroupId);
            HistoryProcessorModel.MarkRecordAsProcessed(abilityRecords);

            // Queue order matters: the card leaves the lane, its ability plays, and only then is
            // it destroyed.
            AddRemoveFromLaneAnimation(destroyedCardId);
            TriggeredAbilityEffectAnimation onDeathAnimation = AddAbilityStartAnimation(abilityRecords, destroyedCardId, abilityGroupId);
            AddDestroyAfterOnDeathAnimation(destroyedCardId);

            ProcessCardsToLoad(abilityRecords, onDeathAnimation);
        }

        /// <summary>
        /// When FindCardsToLoad returns an empty list nothing happens and history processing keeps
        /// running; otherwise a load task is made with PostProcessRecord as its callback and the
        /// ability animation as its data.
        /// </summary>
        private void ProcessCardsToLoad(List<Engine.Record> records, TimelineCommandEffectAnimation abilityAnimation)
        {
            List<CardIdData> cardsToLoad = HistoryPreloadCardFinder.FindCardsToLoad(records);

            if(cardsToLoad.Count > 0)
            {
                LoadCardsTask loadCardAndDependenciesTask = LoadCardsTaskFactory.CreateLoadCardsTask(cardsToLoad, PostProcessRecord, abilityAnimation);
                // Pause and SetWaitForLoad both happen before Start, so any callback from the task
                // finds the history already paused and the animation already waiting.
                HistoryProcessorModel.Pause();

                // We need to inform the animation that we're waiting. Otherwise, the animation system would think
                // that the animation finished before it actually did.
                abilityAnimation.SetWaitForLoad();
                loadCardAndDependenciesTask.Start();
            }
        }

        private void AddRemoveFromLaneAnimation(int destroyedCardId)
        {
            var removeAnimation = this.EffectAnimationFactory.CreateEffectAnimation<RemoveFromLaneAnimation>();
            removeAnimation.CardId = destroyedCardId;
            this.EffectAnimationQueue.AddAnimation(removeAnimation);
        }

        /// <summary>
        /// Load-task callback: data is the ability animation handed to CreateLoadCardsTask, cast
        /// back to its concrete type; after notifying it, Resume balances the Pause made in
        /// ProcessCardsToLoad.
        /// </summary>
        public void PostProcessRecord(System.Object data)
        {
            TriggeredAbilityEffectAnimation animation = (TriggeredAbilityEffectAnimation)data;
            animation.HandleCommandLoadComplete();
            HistoryProcessorModel.Resume();
        }

        private void AddDestroyCardAnimation(int destroyedCardId, bool wasGravestone)
        {
            var destroyAnimation = this.EffectAnimationFactory.CreateEffectAnimation<DestroyCardEffectAnimation>();
            destroyAnimation.DestroyedCardId = destroyedCardId;
            // The record's WasFaceDown flag is passed through as WasGravestone.
            destroyAnimation.WasGravestone = wasGravestone;
            this.EffectAnimationQueue.AddAnimation(destroyAnimation);
        }

        private void AddDestroyAfterOnDeathAnimation(int destroyedCardId)
        {
            var destroyAnimation = this.EffectAnimationFactory.CreateEffectAnimation<DeathTriggerDestroyCardEffectAnimation>();
            destroyAnimation.DestroyedCardId = destroyedCardId;
            this.EffectAnimationQueue.AddAnimation(destroyAnimation);
        }

        private TriggeredAbilityEffectAnimation AddAbilityStartAnimation(List<Engine.Record> records, int destroyedCardId, int abilityGroupId)
        {
            TriggeredAbilityEffectAnimation effectAnimation = TriggeredAbilityAnimationFactory.CreateOnSelfDeathAbilityAnimation(abilityGroupId, destroyedCardId, records);
            EffectAnimationQueue.AddAnimation(effectAnimation);

            return effectAnimation;
        }
    }
}
