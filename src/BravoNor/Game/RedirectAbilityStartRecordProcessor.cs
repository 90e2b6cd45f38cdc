/*
 * Builds one redirect animation for a RedirectAbilityStartRecord from the records that follow it
 * in history. ProcessRecord reads the redirecting entity, ability group and effect group from the
 * record. It asks HistoryFilter for later records in that ability group and in that effect group,
 * and passes the merged list to AddAbilityAnimation. That method adds a redirect-to-self event for
 * each qualifying damage record, marks every collected record as processed in
 * HistoryProcessorModel, and queues the single animation.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class RedirectAbilityStartRecordProcessor
    {
        [Inject]
        public HistoryProcessorModel HistoryProcessorModel { private get; set; }

        [Inject]
        public HistoryFilter HistoryFilter { private get; set; }

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }
        
        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        public void ProcessRecord(RedirectAbilityStartRecord record)
        {
            var redirectEntity = record.GetEntityId(RecordKey.TargetId);
            var abilityGroupId = record.GetEntityId(RecordKey.AbilityGroupId);
            var groupId = record.GetEntityId(RecordKey.EffectGroupId);

            var currentPositionInHistory = HistoryProcessorModel.CurrentPositionInHistory;

            // Filtering starts one past the current position, so the start record itself is
            // excluded and only records after it are gathered.
            var relevantEffectRecords = HistoryFilter.FilterRecordsByEffectGroupId(groupId, currentPositionInHistory + 1);
            var relevantAbilityRecords = HistoryFilter.FilterRecordsByAbilityGroupId(abilityGroupId, currentPositionInHistory + 1, redirectEntity);
            // AddRange appends into the list returned for the ability group, so ability-group
            // records come first, followed by effect-group records.
            relevantAbilityRecords.AddRange(relevantEffectRecords);

            AddAbilityAnimation(redirectEntity, abilityGroupId, relevantAbilityRecords);
        }

        private void AddAbilityAnimation(int redirectorEntityId, int abilityGroupId, IEnumerable<Record> relevantRecords)
        {
            var animation = AnimationFactory.CreateEffectAnimation<RedirectAbilityEffectAnimation>();
            animation.SourceCardId = redirectorEntityId;
            animation.AbilityGroupId = abilityGroupId;

            // Every collected record is marked processed, including those that produce no event.
            foreach (var record in relevantRecords)
            {
                if (IsSelfTargetingDamageRecord(redirectorEntityId, record))
                    animation.CreateAndAddRedirectDamageToSelfAnimationEvent((DamageRecord)record);
                HistoryProcessorModel.MarkRecordAsProcessed(record);
            }

            AnimationQueue.AddAnimation(animation);
        }

        /// <summary>
        /// True only for a DamageRecord whose TargetId is the redirector and whose DamageAmount is
        /// positive. For example, 3 damage to the redirector qualifies, while 0 damage, or damage
        /// to another entity, does not.
        /// </summary>
        private bool IsSelfTargetingDamageRecord(int selfEntityId, Record effectRecord)
        {
            var damageRecord = effectRecord as DamageRecord;
            if (damageRecord == null)
                return false;
            if (damageRecord.TargetId != selfEntityId)
                return false;
            if (damageRecord.DamageAmount <= 0)
                return false;

            return true;
        }
    }
}
