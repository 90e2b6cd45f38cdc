/*
 * Horizontal anchor for one-time effects: played position or middle of the screen.
 */
namespace BravoNor.Game
{
	public enum OneTimeEffectAnchorTypeX
	{
		PlayedPosition,
		MiddleScreenPosition
	}
}
