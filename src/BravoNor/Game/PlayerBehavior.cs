/*
 * Player behaviour contract that responds to a blocking Effect.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public interface PlayerBehavior
	{
		void RespondToBlockingEffect(Effect blockingEffect);
	}
}
