/*
 * Gives the maximum number of copies allowed for a card id.
 */
namespace BravoNor.Inventory
{
	public interface MaxCardCopiesProvider
	{
		int GetMaxCopiesOfCard (int cardId);
	}
}
