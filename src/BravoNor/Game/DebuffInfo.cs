/*
 * Debuff outcome: the amount deducted, the amount attempted, and whether the card was facedown.
 */
namespace BravoNor.Game
{
	public struct DebuffInfo
	{
		public int AmountDeducted;

		public int AttemptedAmountDeducted;

		public bool IsForFacedownCard;
	}
}
