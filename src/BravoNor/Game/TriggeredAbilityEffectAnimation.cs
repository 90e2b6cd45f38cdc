/*
 * Plays a card's triggered-ability animation on its card view as a timeline command effect. On
 * start it picks the animator trigger and state from the ability group and flags the avatar's
 * on-death animation when needed. It then dispatches a signal that extends the turn timer, and
 * only after that runs the base start. Timeline damage data comes from
 * FullDamageRecordDataProvider.
 */
using BravoNor.Cheats;
using UnityEngine;

namespace BravoNor.Game
{
	public class TriggeredAbilityEffectAnimation : TimelineCommandEffectAnimation
	{
		public int AbilityGroupId;
		public bool IsTriggeringOnDeathAbility;

		[Inject]
		public CardTextGenerator CardTextGenerator { private get; set; }

		[Inject]
		public DebugConfig DebugConfig { private get; set; }

		[Inject]
		public IncreaseTurnTimeForEffectSignal IncreaseTurnTimeSignal { private get; set; }

		protected override RecordDataProvider GetRecordDataProvider()
		{
			return FullDamageRecordDataProvider.GetInstance();
		}

		protected override void OnStarted()
		{
			// AnimParam and State are assigned before base.OnStarted is called, so the base start
			// logic sees the values chosen for this ability group.
			SetCardAnimationProperties();
			IncreaseTurnTime();
			base.OnStarted();
		}

		private void IncreaseTurnTime()
		{
			IncreaseTurnTimeSignal.Dispatch();
		}

		private void SetCardAnimationProperties()
		{
			var view = EntityViewMapper.GetViewObject<CardView>(SourceCardId);
			ApplyCorrectAbilityAnimationState(view);
			if (IsTriggeringOnDeathAbility)
			{
				Animator animator = view.GetAvatar().GetAnimator();
				animator.SetBool(AnimatorParameters.TriggeringOnDeathBool.Id, true);
			}
		}

		/// <summary>
		/// Faster ability animations apply only to abilities that are not on-death. In that mode
		/// the animation may yield once its child commands finish, without waiting for full
		/// completion.
		/// </summary>
		public override bool CanYield()
		{
			if (DebugConfig.UseFasterAbilityAnimations && !IsTriggeringOnDeathAbility)
			{
				return CommandContainer.IsChildAnimationsComplete();
			}
			else
			{
				return IsCompleted();
			}
		}

		private void ApplyCorrectAbilityAnimationState(CardView view)
		{
			Animator animator = view.GetAvatar().GetAnimator();
			var isBidirectional = view.GetAvatar().IsBidirectionAbilityAnimation();
			// AttackDown is true only for an opponent's card whose avatar has a bidirectional
			// ability animation.
			animator.SetBool(AnimatorParameters.AttackDown.Id, !IsLocalCard && isBidirectional);
			// Only group ids 0 and 1 are mapped. Any other id leaves AnimParam and State as they
			// were.
			if (AbilityGroupId == 0)
			{
				AnimParam = AnimatorParameters.AbilityOneTrigger;
				State = AnimatorStates.AbilityOneState;
			}
			else if (AbilityGroupId == 1)
			{
				AnimParam = AnimatorParameters.AbilityTwoTrigger;
				State = AnimatorStates.AbilityTwoState;
			}
		}

		public override string Print()
		{
			var cardName = CardTextGenerator.GetNameByEntityId(SourceCardId);
			var builder = GetType().Name + "\n";
			builder += "Card Name: " + cardName + "\n";
			builder += "Anim Param: " + AnimParam + "\n";
			builder += "State: " + State + "\n";
			builder += "IsTimelineComplete: " + IsCardTimelineComplete + "\n";
			builder += "IsCommandsComplete: " + CommandContainer.IsChildAnimationsComplete() + "\n";
			return builder;
		}
	}
}
