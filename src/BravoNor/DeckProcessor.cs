/*
 * Takes one DeckData and returns nothing, so any result must be a side effect.
 */
using BravoNor.Core.Utilities;

namespace BravoNor
{
	public interface DeckProcessor
	{
		void ProcessDeck(DeckData deckdata);
	}
}
