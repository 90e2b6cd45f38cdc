/*
 * Precacheable factory that builds a buff animation for a card from its attack and health deltas.
 */
using BravoNor.Common;

namespace BravoNor.Game
{
	public interface BuffAnimationFactory : PrecacheableResource
	{
		EffectAnimation CreateBuffAnimation(EffectAnimationFactory factory, LocalCardChecker localCardChecker, CardView card, int attackDelta, int healthDelta);
	}
}
