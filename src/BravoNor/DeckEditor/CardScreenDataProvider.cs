/*
 * Fills a CardScreenCardCountHolder with the cards the implementer supplies.
 */
namespace BravoNor.DeckEditor
{
	public interface CardScreenDataProvider
	{
		void AddCardsToHolder(CardScreenCardCountHolder holder);
	}
}
