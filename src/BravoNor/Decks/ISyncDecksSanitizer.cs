/*
 * Sanitizes a deck delta collection; it returns nothing, so any result lands in the passed
 * collection.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
	public interface ISyncDecksSanitizer
	{
		void Sanitize(PlayerDeckCollection deckDeltas);
	}
}
