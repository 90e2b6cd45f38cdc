/*
 * Result of automatic deck building: hero id, theme name and deck data.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	public struct AutoDeckBuilderResults
	{
		public string HeroId;

		public string Theme;

		public DeckData DeckData;
	}
}
