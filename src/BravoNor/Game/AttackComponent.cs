using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// The attack animations of an avatar that carries no attack factory of its own: the avatar
	/// plays its attack once (its attack trigger, up from the local side and down from the
	/// opponent's), and the damage or block events play as its reactions; the attack's timeline ends
	/// when the avatar leaves that attack state.
	/// </summary>
	public class AttackComponent : MonoBehaviour, AttackAnimationFactory
	{
		public AttackAnimation CreateAttackAnimation(CardView source, int damage, EffectAnimationFactory factory)
		{
			return CreateLoopedAnimation(source, factory);
		}

		public AttackAnimation CreateBlockAnimation(CardView source, EffectAnimationFactory factory)
		{
			return CreateLoopedAnimation(source, factory);
		}

		private static AttackAnimation CreateLoopedAnimation(CardView source, EffectAnimationFactory factory)
		{
			var animation = factory.CreateEffectAnimation<SidedAttackAnimation>();
			animation.SourceCardId = source.GetCardEntityId();
			animation.LoopsRemaining = 1;
			animation.AnimParam = AnimatorParameters.AttackTrigger;
			return animation;
		}

		// The side is set after the animation is made, so its attack state is taken when it starts.
		private class SidedAttackAnimation : LoopableAttackAnimation
		{
			protected override void OnStarted()
			{
				State = IsLocalCard ? AnimatorStates.AttackUpState : AnimatorStates.AttackDownState;
				base.OnStarted();
			}
		}
	}
}
