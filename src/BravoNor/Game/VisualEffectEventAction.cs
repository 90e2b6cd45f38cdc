/*
 * The base class for single-effect event actions. Subclasses supply the common target reaction,
 * and the base groups it with a persistent visual from the source avatar. For particles, the base
 * resolves the source avatar's effect factory and computes one target position per target.
 * Activation stores the event id in EventData and wraps the action in a sequenced animation.
 * EventData must therefore be set before activation and before any factory lookup.
 */
using System.Collections.Generic;
using FullSerializer;
using UnityEngine;

namespace BravoNor.Game
{
	public abstract class VisualEffectEventAction : AnimationEventAction
	{
        /// <summary>
        /// Set only when particle creation finds no factory or finds one that applies the target
        /// reaction. Subclasses that override particle creation set it the same way.
        /// </summary>
        public bool HasBeenActivated { get; protected set; }
		
		[Inject]
		public EffectAnimationFactory AnimationFactory { protected get; set; }

        public int SourceId;
        public int LaneId;

        /// <summary>
        /// Most subclasses read TargetIds[0], so their reactions need at least one target. The base
        /// methods here only iterate the list.
        /// </summary>
        public List<int> TargetIds = new List<int>();

		[Inject]
		public DamageVisualUtility DamageVisualUtility { protected get; set; }

		[Inject]
		public EntityViewMapper EntityViewMapper { protected get; set; }

		[Inject]
		public LocalCardChecker LocalCardChecker { protected get; set; }

		public AnimationEventData EventData { get; set; }

		public EffectAnimation CreateAnimationForRequiredEvent()
		{
			return CreateAnimationForEventId(-1);
		}

		public EffectAnimation CreateAnimationForEventId(int eventId)
		{
			// The id is stored first because later factory lookups read it back through
			// GetEventId. The value -1 stands for the required event.
			EventData.EventId = eventId;
			var animation = AnimationFactory.GetEffectAnimationInstance<EventActionSequencedEffectAnimation>();
			animation.SetAnimationEventAction(this);
			return animation;
		}

		public virtual void HandleEnd()
		{
			//Nothing special to do when animation completes.
		}

		public virtual void Preload()
		{
			//Nothing to be preloaded.
		}

		public EffectAnimation CreateTargetReactionAnimation(AnimationEventType eventType)
		{
			var effectReaction = CreateCommonTargetReactionAnimation();
			var persistentVisual = CreatePersistentVisuals(eventType);

			// The subclass reaction and the persistent visual play together. Either one may be a
			// null animation.
			var combinedAnimation = AnimationFactory.CreateEffectAnimation<EffectAnimationGroup>();
			combinedAnimation.AddAnimation(effectReaction);
			combinedAnimation.AddAnimation(persistentVisual);

			return combinedAnimation;
		}

		public abstract EffectAnimation CreateCommonTargetReactionAnimation();

		public virtual EffectAnimation CreateExtraTargetReactionAnimation()
		{
			// By default there is no extra reaction.
			return new NullEffectAnimation();
		}

		public virtual EffectAnimation RetrieveFactoryAndCreateParticle(AnimationEventType eventType)
		{
			var source = EntityViewMapper.GetViewObject<CardView>(SourceId);
			// The as cast gives null when the lane id does not map to a LaneViewController. That
			// null is passed on to GetTargetPosition.
			var lane = EntityViewMapper.GetViewObject(LaneId) as LaneViewController;
			var factory = FindEffectVisualFactory(source, eventType);

			if (factory == null)
			{
                HasBeenActivated = true;
				return AnimationFactory.CreateEffectAnimation<NullEffectAnimation>();
			}

			// Whether the factory applies the target reaction is recorded on EventData, and it
			// also marks the action activated.
			EventData.ApplyTargetReaction = factory.ApplyTargetReaction;
			if (factory.ApplyTargetReaction)
                HasBeenActivated = true;

			var targetPositions = new List<Vector3>();
			// One position is added per target, in TargetIds order, so positions line up with the
			// target list.
			foreach (var targetId in TargetIds)
			{
				var target = EntityViewMapper.GetViewObject<PositionedTarget>(targetId);
				var targetPosition = target.GetTargetPosition(source, lane, DamageVisualUtility);
				targetPositions.Add(targetPosition);
			}
			return factory.CreateVisual(AnimationFactory, targetPositions, source);
		}

		protected EffectVisualFactory FindEffectVisualFactory(CardView source, AnimationEventType visualFactoryType)
		{
			var avatar = source.GetAvatar();
			var eventId = GetEventId(avatar);

			return avatar.GetEffectVisualFactory(visualFactoryType, eventId);
		}

		int GetEventId(CardAvatarView avatar)
		{
			// For example, an EventId of -1 asks the avatar for its id for EventData.EventType,
			// while an EventId of 3 is used as-is.
			return EventData.EventId == -1 ? avatar.GetEventIdForRequiredEvent(EventData.EventType) : EventData.EventId;
		}

		protected PersistentVisualFactory FindPersistentVisualFactory(CardView source, AnimationEventType visualFactoryType)
		{
			var avatar = source.GetAvatar();
			var eventId = GetEventId(avatar);

			return avatar.GetPersistentVisualFactory(visualFactoryType, eventId);
		}

		EffectAnimation CreatePersistentVisuals(AnimationEventType visualFactoryType)
		{
			var source = EntityViewMapper.GetViewObject<CardView>(SourceId);

			var factory = FindPersistentVisualFactory(source, visualFactoryType);
			if (factory == null)
			{
				return AnimationFactory.CreateEffectAnimation<NullEffectAnimation>();
			}

			// Only the first target that is a CardView gets the persistent visual. Other targets
			// are skipped, and with no card target a null animation is returned.
			foreach (var targetId in TargetIds)
			{
				var target = EntityViewMapper.GetViewObject<ViewObject>(targetId);

				var cardTarget = target as CardView;
				if (cardTarget != null)
				{
					return factory.CreateVisual(AnimationFactory, source, cardTarget);
				}
			}

			return AnimationFactory.CreateEffectAnimation<NullEffectAnimation>();
		}
	}
}
