/*
 * Spot within a lane: Invalid is -1, FrontSpot 0 and BackSpot 1.
 */
namespace BravoNor.Game
{
	public enum LaneUIPosition
	{
		Invalid = -1,
		FrontSpot,
		BackSpot
	}
}
