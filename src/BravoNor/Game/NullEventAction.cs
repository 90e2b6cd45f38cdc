/*
 * An event action that shows nothing. Every creation method returns a new NullEffectAnimation
 * directly, with no factory or injected dependencies. Only activation changes state.
 */
using FullSerializer;
using UnityEngine;

namespace BravoNor.Game
{
	public class NullEventAction : AnimationEventAction
	{
        public bool HasBeenActivated { get; private set; }
		
		public AnimationEventData EventData { get; set; }

		public EffectAnimation CreateAnimationForRequiredEvent()
		{
			return CreateAnimationForEventId(-1);
		}

		public EffectAnimation CreateAnimationForEventId(int eventId)
		{
            // Activation still sets the flag, so callers that check HasBeenActivated treat this
            // action like any other.
            HasBeenActivated = true;
            return new NullEffectAnimation();
		}

		public EffectAnimation CreateTargetReactionAnimation(AnimationEventType eventType)
		{
			return new NullEffectAnimation();
		}

		public EffectAnimation CreateExtraTargetReactionAnimation()
		{
			return new NullEffectAnimation();
		}

		public EffectAnimation RetrieveFactoryAndCreateParticle(AnimationEventType eventType)
		{
			return new NullEffectAnimation();
		}

		public void HandleEnd()
		{
			//No overridden factory required to clean up after
		}

		public void Preload()
		{
			//Nothing to be preloaded
		}
	}
}
