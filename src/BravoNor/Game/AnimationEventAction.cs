/*
 * Action driven by animation events: it holds settable event data, reports whether it was
 * activated, builds effect animations for a required event, an event id or a target reaction, and
 * has preload and end hooks.
 */
using BravoNor.Common;

namespace BravoNor.Game
{
	public interface AnimationEventAction
	{
		bool HasBeenActivated { get; }

		AnimationEventData EventData { get; set; }

		EffectAnimation CreateAnimationForRequiredEvent();

		EffectAnimation CreateAnimationForEventId(int eventId);

		EffectAnimation CreateTargetReactionAnimation(AnimationEventType eventType);

		EffectAnimation CreateExtraTargetReactionAnimation();

		EffectAnimation RetrieveFactoryAndCreateParticle(AnimationEventType eventType);

		void HandleEnd();

		void Preload();
	}
}
