/*
 * Turns a card move record into an animation through the action factory, passing null as the
 * second argument, and queues that animation on the effect animation queue.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	public class CardMoveRecordProcessor
	{
		[Inject]
		public EffectAnimationQueue EffectAnimationQueue { private get; set; }

		[Inject]
		public AnimationEventActionFactory EventActionFactory { private get; set; }

		public virtual void ProcessRecord(CardMoveRecord record)
		{
			var animation = EventActionFactory.CreateCommand(record, null);
			var animationEvent = animation.CreateAnimationForRequiredEvent();
			EffectAnimationQueue.AddAnimation(animationEvent);
		}
	}
}
