/*
 * Meter fill direction; None is 0, Regular is 1, and Reverse is set explicitly to -1.
 */
namespace BravoNor.Game
{
	public enum BlockMeterFillDirection
	{
		None,
		Regular,
		Reverse = -1
	}
}
