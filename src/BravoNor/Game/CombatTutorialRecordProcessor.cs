/*
 * Builds the combat tutorial once, on the configured turn. It handles lane-combat-start records,
 * and when the history's current turn equals Config.TurnNumber it gathers the damage records that
 * follow, up to the next lane-combat-end record, into a CombatTutorialAnimation and queues it.
 * Each gathered damage record becomes a combat animation and is marked as processed in the history
 * model. After the first trigger, the processor ignores every later record.
 */
namespace BravoNor.Game
{
    using Engine;
    using Engine.Records;
    using Core.Data;

    public class CombatTutorialRecordProcessor : RecordProcessor
    {
        /// <summary>
        /// Set by CombatTutorialRecordProcessorFactory right after the instance is created. It must
        /// be set before ProcessRecord runs.
        /// </summary>
        public CombatTutorialConfig Config;
        
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }
        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }
        [Inject]
        public HistoryProcessorModel HistoryProcessorModel { private get; set; }
        [Inject]
        public History History { private get; set; }
        [Inject]
        public CombatAnimationFactory CombatAnimationFactory { private get; set; }
        
        bool HasTriggered;

        public void ProcessRecord(Record record)
        {
            if (HasTriggered)
            {
                return;
            }
            
            if (IsOnTurnToTrigger())
            {
                AddAnimation();
            }
        }
        
        bool IsOnTurnToTrigger()
        {
            return HistoryProcessorModel.CurrentTurnInHistory == Config.TurnNumber;
        }

        void AddAnimation()
        {
            var animation = AnimationFactory.CreateEffectAnimation<CombatTutorialAnimation>();
            AddCombatAnimations(animation);
            AnimationQueue.AddAnimation(animation);
            // Set once the tutorial is queued, so a later lane-combat-start record on the same
            // turn does not build a second tutorial.
            HasTriggered = true;
        }

        private void AddCombatAnimations(CombatTutorialAnimation animation)
        {
            var records = History.GetRecords();
            // Scanning starts after the current record; for example, at position 10 it reads from
            // record 11 onward.
            var nextRecordIndex = HistoryProcessorModel.CurrentPositionInHistory + 1;
            for (var i = nextRecordIndex; i < records.Count; i++)
            {
                var record = records[i];
                var damageRecord = record as DamageRecord;
                if (damageRecord != null)
                {
                    AddCombatAnimationFromRecord(animation, damageRecord);
                }

                // Stops at the first lane-combat-end record, so only damage from the combat now
                // starting is collected. If no such record exists, the scan runs to the end of the
                // history.
                if (record is LaneCombatEndRecord)
                {
                    break;
                }
            }
        }
        
        private void AddCombatAnimationFromRecord(CombatTutorialAnimation animation, DamageRecord damageRecord)
        {
            var combatAnimation = CombatAnimationFactory.CreateAnimation(damageRecord);
            animation.AddCombatAnimation(combatAnimation);
            // Each damage record taken into the tutorial is marked in the history model as
            // processed.
            HistoryProcessorModel.MarkRecordAsProcessed(damageRecord);
        }

        public bool ProcessesType(RecordType type)
        {
            return type == RecordType.LaneCombatStart;
        }
    }
}
