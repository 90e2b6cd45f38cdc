/*
 * Queues one block animation per blocker id in the record, in the record's order; an empty list
 * queues nothing.
 */
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Game
{
	public class MinHealthBlockRecordProcessor
	{
		[Inject]
		public EffectAnimationFactory AnimationFactory { private get; set; }
		
		[Inject]
		public EffectAnimationQueue AnimationQueue { private get; set; }
		
		public virtual void ProcessRecord(MinHealthBlockRecord record)
		{
			foreach (int cardId in record.BlockerIds)
			{
				MinHealthBlockEffectAnimation animation =
					AnimationFactory.CreateEffectAnimation<MinHealthBlockEffectAnimation> ();
				animation.CardId = cardId;
				AnimationQueue.AddAnimation (animation);
			}
		}
	}
}
