using BravoNor.Engine.Components;

namespace BravoNor.DeckRecipes
{
	/// <summary>
	/// Values of the card definitions' fields; a card's Rarity holds the RarityValue as an int.
	/// </summary>
	public static class DefinitionConstants
	{
		public static class Rarity
		{
			public const int Common = (int)RarityValue.R0;
		}
	}
}
