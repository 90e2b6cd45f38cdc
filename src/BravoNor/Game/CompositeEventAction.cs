/*
 * Groups child actions so they act as one event action. Target reactions, extra reactions and end
 * handling go to every child in the order they were added. Particle creation and preloading go
 * only to the first child. Activation marks the composite activated and wraps it in a sequenced
 * animation.
 */
using System.Collections.Generic;
using UnityEngine;
using FullSerializer;

namespace BravoNor.Game
{
	public class CompositeEventAction : AnimationEventAction
	{
		readonly List<AnimationEventAction> ChildActions = new List<AnimationEventAction>();
		
		public bool HasBeenActivated { get; private set; }

		[Inject]
		public EffectAnimationFactory AnimationFactory { private get; set; }
		
		public AnimationEventData EventData { get; set; }

		public virtual void AddAnimation(AnimationEventAction animation)
		{
			ChildActions.Add(animation);
		}

		public EffectAnimation CreateAnimationForRequiredEvent()
		{
			return CreateAnimationForEventId(-1);
		}

		public EffectAnimation CreateAnimationForEventId(int eventId)
		{
			// The flag is set as soon as the sequenced animation is requested, whatever event id
			// is given.
			HasBeenActivated = true;
			var animation = AnimationFactory.GetEffectAnimationInstance<EventActionSequencedEffectAnimation>();
			animation.SetAnimationEventAction(this);
			return animation;
		}

		public EffectAnimation CreateTargetReactionAnimation(AnimationEventType eventType)
		{
			// The children's reactions play together in a group. With no children the group is
			// empty.
			var animation = AnimationFactory.CreateEffectAnimation<EffectAnimationGroup>();
			foreach (var action in ChildActions)
			{
				var childAnimation = action.CreateTargetReactionAnimation(eventType);
				animation.AddAnimation(childAnimation);
			}
			return animation;
		}

		public EffectAnimation CreateExtraTargetReactionAnimation()
		{
			var animation = AnimationFactory.CreateEffectAnimation<EffectAnimationGroup>();
			foreach (var action in ChildActions)
			{
				var childAnimation = action.CreateExtraTargetReactionAnimation();
				animation.AddAnimation(childAnimation);
			}
			return animation;
		}

		public EffectAnimation RetrieveFactoryAndCreateParticle(AnimationEventType eventType)
		{
			// With no children a null animation is returned, so callers always get an animation to
			// play.
			if (ChildActions.Count == 0)
			{
				return AnimationFactory.CreateEffectAnimation<NullEffectAnimation>();
			}
			return ChildActions[0].RetrieveFactoryAndCreateParticle(eventType);
		}

		public void HandleEnd()
		{
			foreach (var action in ChildActions)
			{
				action.HandleEnd();
			}
		}

		public void Preload()
		{
			// Only the first child is preloaded, matching RetrieveFactoryAndCreateParticle, which
			// also uses only the first child.
			if (ChildActions.Count > 0)
			{
				ChildActions[0].Preload();
			}
		}
	}
}
