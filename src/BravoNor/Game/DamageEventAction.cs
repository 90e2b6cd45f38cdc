/*
 * Builds damage reactions on both the source and target sides. When the source or target tag
 * factory yields animations for the Tags, those play in a sequence ahead of the damage or particle
 * animation. Damage only plays for a positive DamageAmount.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
	public class DamageEventAction : VisualEffectEventAction
	{
		public int DamageAmount;
		public int AbsoluteHealth;
		public bool SkipAvatarAnimation;
		/// <summary>
		/// The same tag set is passed to the source tag factory for particles and to the target tag
		/// factory for reactions.
		/// </summary>
		public readonly EffectTagCollection Tags = new EffectTagCollection();
		public bool ShowParticleEffect = true;

		[Inject]
		public SoundManagerInterface SoundManager { protected get; set; }

		[Inject]
		public SourceEffectTagAnimationFactory SourceTagAnimationFactory { private get; set; }

		[Inject]
		public TargetEffectTagAnimationFactory TargetTagAnimationFactory { private get; set; }

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var damageAnimation = CreateTakeDamageAnimation(TargetIds[0]);
			// The target side runs its tags through the target tag factory.
			return BuildTaggedAnimation(damageAnimation, TargetTagAnimationFactory);
		}

		EffectAnimation BuildAnimationSequence(IEnumerable<EffectAnimation> tagAnimations, EffectAnimation damageAnimation)
		{
			var sequence = AnimationFactory.GetEffectAnimationInstance<SequencedEffectAnimation>();
			sequence.AddAnimations(tagAnimations);
			// Tag animations are added first, so they play before the damage animation.
			sequence.AddAnimation(damageAnimation);
			return sequence;
		}

		EffectAnimation CreateTakeDamageAnimation(int targetId)
		{
			// A zero or negative amount skips the target lookup and returns a null animation.
			if (DamageAmount > 0)
			{
				var target = EntityViewMapper.GetViewObject<HealthTarget>(targetId);
				return target.CreateTakeDamageAnimation(AnimationFactory, DamageAmount, AbsoluteHealth, SkipAvatarAnimation);
			}
			return AnimationFactory.CreateEffectAnimation<NullEffectAnimation>();
		}

		public override EffectAnimation RetrieveFactoryAndCreateParticle(AnimationEventType eventType)
		{
			// The sound update runs before the particle check, so it fires even when
			// ShowParticleEffect is false.
			SoundManager.GlobalStatUpdate(AudioRTPCList.DAMAGEACTIONSTARTEDRTPC, DamageAmount);
			if (!ShowParticleEffect)
			{
                // With no particle to play, the action counts as activated at once.
                HasBeenActivated = true;
				return AnimationFactory.CreateEffectAnimation<NullEffectAnimation>();
			}

			var baseAnimation = base.RetrieveFactoryAndCreateParticle(eventType);
			return BuildTaggedAnimation(baseAnimation, SourceTagAnimationFactory);
		}

		EffectAnimation BuildTaggedAnimation(EffectAnimation damageAnimation, EffectTagAnimationFactory factory)
		{
			var targetId = TargetIds[0];

			var tagAnimations = factory.CreateAnimations(targetId, SourceId, Tags);
			// An empty tag list returns the given animation unwrapped, with no sequence built.
			if (tagAnimations.Count > 0)
			{
				return BuildAnimationSequence(tagAnimations, damageAnimation);	
			}
			return damageAnimation;
		}
	}
}
