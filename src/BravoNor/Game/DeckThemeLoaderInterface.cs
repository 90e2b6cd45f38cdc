/*
 * Loads deck themes from a resource path as an enumerable.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
	public interface DeckThemeLoaderInterface
	{
		IEnumerable<DeckThemeInterface> LoadAll(string resourcePath);
	}
}
