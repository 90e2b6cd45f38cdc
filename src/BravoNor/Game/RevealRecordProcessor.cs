/*
 * Merges a RevealRecord with the later RevealRecords in history into one RevealAllCardsAnimation.
 * The current record's target is added first, followed by the targets of the later reveal records
 * the filter returns. Each of those later records is marked processed so it does not produce its
 * own animation, and the group is then queued.
 */
using System.Collections.Generic;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class RevealRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

		[Inject]
		public HistoryProcessorModel HistoryProcessorModel { private get; set; }

		[Inject]
		public HistoryFilter HistoryFilter { private get; set; }
		
		public void ProcessRecord(RevealRecord record)
		{
			var animation = AnimationFactory.CreateEffectAnimation<RevealAllCardsAnimation>();
			animation.AddCardToReveal(record.TargetId);
			// For example, if this record reveals card 10 and two later reveal records reveal 12
			// and 15, one animation reveals all three with staggered starts.
			AddNextRevealRecordsInHistory(animation);
			AnimationQueue.AddAnimation(animation);
		}

		private void AddNextRevealRecordsInHistory(RevealAllCardsAnimation animation)
		{
			// The search starts after the current record, so its target is not added a second
			// time.
			int nextPositionInHistory = HistoryProcessorModel.CurrentPositionInHistory + 1;
			List<RevealRecord> revealRecords = HistoryFilter.FilterRecordsByType<RevealRecord>(nextPositionInHistory);
			foreach(var revealRecord in revealRecords)
			{
				animation.AddCardToReveal(revealRecord.TargetId);
				HistoryProcessorModel.MarkRecordAsProcessed(revealRecord);
			}
		}
    }
}
