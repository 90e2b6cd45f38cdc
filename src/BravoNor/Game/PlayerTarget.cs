/*
 * Player target that builds a block animation from the number of blocks remaining.
 */
using BravoNor.Common;

namespace BravoNor.Game
{
	public interface PlayerTarget : AbilityGrantableTarget, HealthTarget, ViewObject
	{
		EffectAnimation CreateBlockAnimation(EffectAnimationFactory factory, int blocksRemaining);
	}
}
