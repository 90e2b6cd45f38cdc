/*
 * Ways a draw animates: straight to hand, for mulligan, or Herald.
 */
namespace BravoNor.Game
{
	public enum DrawAnimationType
	{
		DirectlyToHand,
		DrawForMulligan,
		Herald
	}
}
