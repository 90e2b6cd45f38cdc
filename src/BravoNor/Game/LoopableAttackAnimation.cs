/*
 * Plays an attack that may loop several times, driving the source card avatar's Animator and the
 * damage commands it holds. OnStarted writes LoopsRemaining and the attack direction into the
 * Animator, then starts the timeline at once, or waits until the avatar enters idle if it is still
 * in an attack state. Each applied target reaction decrements the loop count and clears that event
 * from FiredEvents so it can fire again on the next loop. Completion needs both local completion
 * and finished child animations, or else the base check.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using System.Collections.Generic;
using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Game
{
	public class LoopableAttackAnimation : TimelineCommandEffectAnimation, AttackAnimation
	{
		/// <summary>
		/// Set once the command container reports completion; IsCompleted combines it with child
		/// completion.
		/// </summary>
		private bool IsLocalComplete;
		public int LoopsRemaining {set; get;}

		public bool IsAllDamageInOneShot {set; get;}

		[Inject]
		public DamageAnimationGroupFactory DamageAnimationGroupFactory { private get; set; }

		public void AddAttackEvent(EffectRecord record)
		{
			CreateAndAddCommandForRecord(record);
		}

		public void AddAttackEvents(List<EffectRecord> records)
		{
			// An empty list adds nothing. One record takes the single-record path, and more become
			// composite events.
			if (records.Count == 0)
			{
				return;
			}

			if (records.Count == 1)
			{
				AddAttackEvent(records[0]);
			}
			else
			{
				AddCompositeAnimation(records);
			}
		}

		private void AddCompositeAnimation(IEnumerable<EffectRecord> records)
		{
			// Composite damage always uses full-damage record data, whichever provider
			// IsAllDamageInOneShot would select.
			RecordDataProvider recordDataProvider = FullDamageRecordDataProvider.GetInstance();
			
			IEnumerable<CompositeEventAction> compositeEvents = DamageAnimationGroupFactory.CreateDamageAnimations(records, recordDataProvider);

			foreach (CompositeEventAction damageEvent in compositeEvents)
			{
				CommandContainer.AddCommand(damageEvent);
			}
		}

		// So that transference targets can be added to an animation
		public EffectAnimation ToEffectAnimation()
		{
			return this;
		}

		protected override void OnStarted()
		{
			CardView card = EntityViewMapper.GetViewObject<CardView>(SourceCardId);
			CardAvatarView cardAvatarView = card.GetAvatar();
			Animator avatarAnimator = cardAvatarView.GetAnimator();

			avatarAnimator.SetInteger(AnimatorParameters.LoopCount.Id, LoopsRemaining);
			avatarAnimator.SetBool(AnimatorParameters.AttackDown.Id, !IsLocalCard);

			StartAnimation(avatarAnimator, cardAvatarView);
		}

		private void StartAnimation(UnityEngine.Experimental.Director.IAnimatorControllerPlayable avatarAnimator, MecanimControlledView avatar)
		{
			bool isAttacking = IsAttacking(avatarAnimator);

			if (!isAttacking)
			{
				base.OnStarted();
			}
			else
			{
				WaitForIdle(avatar);
			}
		}

		private bool IsAttacking(UnityEngine.Experimental.Director.IAnimatorControllerPlayable avatarAnimator)
		{
			// A transition counts as not attacking, so the animation starts without waiting.
			bool isInTransition = avatarAnimator.IsInTransition(0);
			if (isInTransition)
			{
				return false;
			}

			AnimatorStateInfo info = avatarAnimator.GetCurrentAnimatorStateInfo(0);
			return info.shortNameHash == AnimatorStates.AttackDownState.Id ||
				info.shortNameHash == AnimatorStates.AttackUpState.Id;
		}

		private void WaitForIdle(MecanimControlledView avatar)
		{
			StateMachineBehaviourListener listener = avatar.GetStateChangeListener();
			listener.RegisterEnterAction(AnimatorStates.IdleState.Id, HandleAvatarIsIdle);
		}

		private void HandleAvatarIsIdle(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
		{
			StateMachineBehaviourListener listener = (StateMachineBehaviourListener) sender;
			// Unregisters before starting, so this handler runs once even if the avatar enters
			// idle again.
			listener.UnRegisterEnterAction(AnimatorStates.IdleState.Id, HandleAvatarIsIdle);
			base.OnStarted();
		}
		
		protected override void HandleCommandsComplete()
		{
			// Completing the commands also completes the base timeline before local completion is
			// marked.
			base.HandleCommandsComplete();
			base.HandleTimelineComplete();
			IsLocalComplete = true;
		}

		// Overridden because of loops
		protected override void HandleAnimationEvent(AnimationEventData eventData)
		{
			AnimationEventType animationEventType = eventData.EventType;

			if (animationEventType == AnimationEventType.TargetReaction && eventData.ApplyTargetReaction)
			{
				// A count already below zero means more target reactions than loops, and the event
				// is logged and not passed on. With LoopsRemaining 2, reactions take it to 1, 0,
				// then -1, and a fourth reaction is dropped.
				if (LoopsRemaining < 0)
				{
					CardAvatarView card = EntityViewMapper.GetViewObject<CardView>(SourceCardId).GetAvatar();
					string logMessage = string.Format("Triggered more loops than expected for card {0}",
							card.GetGameObject().name);
					UnityLogger.GetInstance().LogError(logMessage);
					return;
				}
				
				DecrementLoopsRemaining();
				// Need the target reaction to re-trigger for effects that run on an earlier
				// animation event - a repeat target should not get hit twice in one attack
				FiredEvents.Remove(animationEventType);
			}

			base.HandleAnimationEvent(eventData);
		}

		// Overridden in order to reset the attack speed
		protected override void HandleTimelineComplete()
		{
			CardView card = EntityViewMapper.GetViewObject<CardView>(SourceCardId);
			CardAvatarView cardAvatar = card.GetAvatar();
			// Attack speed is set back to 1 before the base completion runs.
			cardAvatar.SetAttackSpeed(1.0f);
			base.HandleTimelineComplete();
		}

		protected override RecordDataProvider GetRecordDataProvider()
		{
			if (IsAllDamageInOneShot)
			{
				return FullDamageRecordDataProvider.GetInstance();
			}

			return SingleDamageRecordDataProvider.GetInstance();
		}

		public override bool IsCompleted()
		{
			bool isChildComplete = CommandContainer.IsChildAnimationsComplete();
			return (IsLocalComplete && isChildComplete) || base.IsCompleted();
		}

		private void DecrementLoopsRemaining()
		{
			LoopsRemaining--;
			
			// Update parameter indicating how many loops are left
			CardAvatarView avatar = EntityViewMapper.GetViewObject<CardView>(SourceCardId).GetAvatar();
			Animator avatarAnimator = avatar.GetAnimator();
			avatarAnimator.SetInteger(AnimatorParameters.LoopCount.Id, LoopsRemaining);
		}

		/// <summary>
		/// The explicit interface implementation forwards to the inherited SetIsLocalCard.
		/// </summary>
		void AttackAnimation.SetIsLocalCard(bool isLocal)
		{
			this.SetIsLocalCard(isLocal);
		}
	}
}
