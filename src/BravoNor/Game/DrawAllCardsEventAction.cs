/*
 * Builds a draw-all-cards animation from the draw records and the animation type through the
 * injected factory. It also creates particles through the source avatar's effect factory, in the
 * same way as the base class. Unlike the base class, it passes a single zero target position
 * instead of one position per target.
 */
using System.Collections.Generic;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Game
{
	public class DrawAllCardsEventAction : VisualEffectEventAction
	{
		public List<DrawCardRecord> Records;
		public DrawAnimationType AnimationType;

		[Inject]
		public DrawAllCardAnimationFactory DrawAllCardAnimationFactory { private get; set; }

		public DrawAllCardsAnimation CreateDrawAnimation()
		{
			return DrawAllCardAnimationFactory.BuildAnimationFromRecordList(Records, AnimationType);
		}

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			return CreateDrawAnimation();
		}

		public override EffectAnimation RetrieveFactoryAndCreateParticle(AnimationEventType eventType)
		{
			var source = EntityViewMapper.GetViewObject<CardView>(SourceId);
			var factory = FindEffectVisualFactory(source, eventType);

			if (factory == null)
			{
                // When no factory is found, the action counts as activated and nothing visible
                // plays.
                HasBeenActivated = true;
				return AnimationFactory.CreateEffectAnimation<NullEffectAnimation>();
			}

			EventData.ApplyTargetReaction = factory.ApplyTargetReaction;
			if (factory.ApplyTargetReaction)
                HasBeenActivated = true;

			// A single Vector3.zero stands in for per-target positions, so the factory always gets
			// exactly one position.
			var targetPositions = new List<Vector3> { Vector3.zero };
			return factory.CreateVisual(AnimationFactory, targetPositions, source);
		}
	}
}
