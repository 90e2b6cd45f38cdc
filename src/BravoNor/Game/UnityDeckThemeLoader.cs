using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// Loads the DeckTheme assets under a resource folder.
	/// </summary>
	public class UnityDeckThemeLoader : DeckThemeLoaderInterface
	{
		public IEnumerable<DeckThemeInterface> LoadAll(string resourcePath)
		{
			return Resources.LoadAll<DeckTheme>(resourcePath);
		}
	}
}
