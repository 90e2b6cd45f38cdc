/*
 * Turns sun records from the game history into queued view animations. An increment record starts
 * a batch: every SunCountIncrementedRecord that the history filter returns for the current history
 * position becomes a child animation under one IncrementAllSunAnimation and is marked processed in
 * HistoryProcessorModel. A deducted record becomes a single deduct-sun animation on that player's
 * view.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class SunBrainRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue EffectAnimationQueue { private get; set; }

        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        [Inject]
        public HistoryFilter HistoryFilter { private get; set; }

        [Inject]
        public HistoryProcessorModel HistoryProcessorModel { private get; set; }

        public virtual void ProcessIncrementRecord(SunCountIncrementedRecord record)
        {
            int currentHistoryPosition = HistoryProcessorModel.CurrentPositionInHistory;

            // Gathers all increment records at this history position, so one queued animation
            // covers every player's sun change.
            var sunCounts = HistoryFilter.FilterRecordsByType<SunCountIncrementedRecord>(currentHistoryPosition);
            IncrementAllSunAnimation animation = EffectAnimationFactory.CreateEffectAnimation<IncrementAllSunAnimation>();
            foreach (var sunCount in sunCounts)
            {
                var increaseSun = CreateAnimationForSunIncrement(sunCount);
                animation.ChildAnimations.Add(increaseSun);
                // Each record folded into the batch is marked processed as it is added.
                HistoryProcessorModel.MarkRecordAsProcessed(sunCount);
            }
            // The parent animation is queued once, after all of its children are attached.
            EffectAnimationQueue.AddAnimation(animation);
        }

        private EffectAnimation CreateAnimationForSunIncrement(SunCountIncrementedRecord record)
        {
            int playerId = record.PlayerId;
            PlayerView playerView = EntityViewMapper.GetViewObject<PlayerView>(playerId);
            // Passes TotalSun to a reset animation, so the counter is set to the player's total
            // rather than raised by a delta.
            return playerView.CreateResetSunAnimation(EffectAnimationFactory, record.TotalSun);
        }

        public virtual void ProcessDeductedRecord(SunCostDeductedRecord record)
        {
            var playerId = record.PlayerId;
            var playerView = EntityViewMapper.GetViewObject<PlayerView>(playerId);
            // Both amounts are filled from SunAmountDeducted, so they are always equal here.
            var info = new DebuffInfo
            {
                 AmountDeducted = record.SunAmountDeducted,
                 AttemptedAmountDeducted = record.SunAmountDeducted,
                 IsForFacedownCard = record.IsForFacedownCard
            };
            var deductSun = playerView.CreateDeductSunAnimation(EffectAnimationFactory, info);
            EffectAnimationQueue.AddAnimation(deductSun);
        }
    }
}
