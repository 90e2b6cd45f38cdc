/*
 * Contract converting its source into a DeckData value.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	public interface DeckDataConverter
	{
		DeckData ToDeckData();
	}
}
