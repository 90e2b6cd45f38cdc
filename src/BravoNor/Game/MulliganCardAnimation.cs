/*
 * Records which card id is swapped with which returned card id.
 */
namespace BravoNor.Game
{
	public interface MulliganCardAnimation
	{
		void SetCardSwap(int cardId, int returnedCardId);
	}
}
