/*
 * Gets or clears the new-card data for a deck id.
 */
namespace BravoNor.Inventory
{
    public interface NewCardDataForDeckProvider
	{
		NewCardDataForDeck GetNewCardDataForDeck (string deckId);
		void ClearNewCardDataForDeck (string deckId);
	}
}
