/*
 * Converts a card reset record into a CardResetEffectAnimation made by the factory. It copies the
 * card id and state onto the animation and queues it.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	public class CardResetRecordProcessor
	{
		[Inject]
		public EffectAnimationFactory EffectAnimationFactory { private get; set; }

		[Inject]
		public EffectAnimationQueue EffectAnimationQueue { private get; set; }

		public virtual void ProcessCardResetRecord(CardResetRecord record)
		{
			var animation = EffectAnimationFactory.CreateEffectAnimation<CardResetEffectAnimation>();
			animation.CardId = record.CardId;
			animation.CardState = record.CardState;
			EffectAnimationQueue.AddAnimation(animation);
		}
	}
}
