/*
 * Loads deck data from DataAssets/Decks/ and rethrows a missing asset as MissingDeckException
 * carrying the deck id.
 */
namespace BravoNor.Game {

	using BravoNor.Core.Utilities;
	using BravoNor.Core.Services;

	public class JsonDeckDataService : JsonDataService<DeckData>, DeckDataService {

		public DeckData GetDeck( string deckId ) {
			try {
				return GetData(deckId);
			} catch(MissingJsonException) {
				throw new MissingDeckException(deckId);
			}
		}

		protected override string GetRelativePath() {
            return "DataAssets/Decks/";
        }
	}
}
