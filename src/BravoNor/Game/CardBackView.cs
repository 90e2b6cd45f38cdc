/*
 * Card back view with animated states for the board, the hand and flipping over.
 */
namespace BravoNor.Game
{
	public interface CardBackView : MecanimControlledView, ViewObject
	{
		void HandlePlayedToBoard();

		void ShowInHand();

		void FlipOver();
	}
}
