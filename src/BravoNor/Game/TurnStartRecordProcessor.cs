/*
 * Handles a turn start record by storing its turn count in the history processor model. It also
 * queues an animation that updates the displayed turn count to that value.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	public class TurnStartRecordProcessor
	{
		[Inject]
		public HistoryProcessorModel HistoryProcessorModel { private get; set; }

		[Inject]
		public EffectAnimationQueue EffectAnimationQueue { private get; set; }
		
		[Inject]
		public EffectAnimationFactory EffectAnimationFactory { private get; set; }

		public void ProcessRecord(TurnStartRecord record)
		{
			// The model changes at once, while the on-screen count changes only when the queued
			// animation plays.
			HistoryProcessorModel.CurrentTurnInHistory = record.TurnCount;
			AddUpdateTurnCountEffectAnimation(record.TurnCount);
		}

		private void AddUpdateTurnCountEffectAnimation(int turnCount)
		{
			var updateTurnCountAnimation = EffectAnimationFactory.CreateEffectAnimation<UpdateTurnCountEffectAnimation>();
			updateTurnCountAnimation.TurnCount = turnCount;
			EffectAnimationQueue.AddAnimation(updateTurnCountAnimation);
		}
	}
}
