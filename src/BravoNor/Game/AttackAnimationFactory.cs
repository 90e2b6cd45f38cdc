/*
 * Makes attack animations, with a damage amount, or block animations for a source card.
 */
namespace BravoNor.Game
{
	public interface AttackAnimationFactory
	{
		AttackAnimation CreateAttackAnimation(CardView source, int damage, EffectAnimationFactory factory);

		AttackAnimation CreateBlockAnimation(CardView source, EffectAnimationFactory factory);
	}
}
