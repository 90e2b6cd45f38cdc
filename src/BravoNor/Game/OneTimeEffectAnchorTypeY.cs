/*
 * Vertical anchor for one-time effects, adding the plant and zombie sides.
 */
namespace BravoNor.Game
{
	public enum OneTimeEffectAnchorTypeY
	{
		PlayedPosition,
		MiddleScreenPosition,
		PlantSide,
		ZombieSide
	}
}
