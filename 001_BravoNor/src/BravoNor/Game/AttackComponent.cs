using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// The attack animations of an avatar that carries no attack factory of its own: the avatar
	/// plays its attack once, and the damage or block events play as its reactions.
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
			var animation = factory.CreateEffectAnimation<LoopableAttackAnimation>();
			animation.SourceCardId = source.GetCardEntityId();
			animation.LoopsRemaining = 1;
			return animation;
		}
	}
}
