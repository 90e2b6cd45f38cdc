using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// Gives the deck themes authored for a hero, from the DeckTheme assets under
	/// Resources/DeckThemes, read once on first use.
	/// </summary>
	public class DeckThemeProvider
	{
		public const string DECK_THEMES_PATH = "DeckThemes";

		private DeckTheme[] Themes;

		public virtual List<DeckThemeInterface> GetThemesForHero(string heroId)
		{
			if (Themes == null)
			{
				Themes = Resources.LoadAll<DeckTheme>(DECK_THEMES_PATH);
			}

			List<DeckThemeInterface> themes = new List<DeckThemeInterface>();
			foreach (DeckTheme theme in Themes)
			{
				if (theme.GetHeroIds().Contains(heroId))
				{
					themes.Add(theme);
				}
			}
			return themes;
		}
	}
}
