/*
 * Names the two fixed new-card locations and builds per-deck location names by prefixing the id,
 * so deck id "abc" becomes "deck_abc".
 */
namespace BravoNor.Inventory
{
	public static class NewCardLocations
	{
		public const string COLLECTION = "collection";
		public const string DECK_EDITOR = "deckeditor";
		public const string DECK_PREFIX = "deck_";
		public static string[] AllNewCardLocations = new string[] { COLLECTION, DECK_EDITOR };

		public static string GetNewCardLocationNameForDeck(string deckId)
		{
			return string.Format ("{0}{1}", DECK_PREFIX, deckId);
		}
	}
}
