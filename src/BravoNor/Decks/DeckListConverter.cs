/*
 * Turns stored deck lists into DeckData or PlayerDeck objects. Cards from a CustomDeckList go
 * through StripPowerCards, which drops each id whose card data is marked as a power. A
 * PlayerDeck's cards are copied into DeckData unchanged. Card order is kept in both cases.
 */
namespace BravoNor.Decks
{
	using Core.Utilities;
	using Engine.Data;
	using strange.extensions.injector.api;

	public class DeckListConverter
	{
		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }
		
		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }

		public DeckData ConvertToDeckData(CustomDeckList deckList)
		{
			DeckData deck = new DeckData
			                     {
				                     DeckName = deckList.DeckName,
			                     };
			deck.MainDeckCardIds.AddRange(StripPowerCards(deckList.Cards));

			return deck;
		}

		public DeckData ConvertToDeckData(PlayerDeck deck)
		{
			DeckData deckData = new DeckData
			                     {
				                     DeckName = deck.Name,
			                     };
			deckData.MainDeckCardIds.AddRange(deck.Cards);

			return deckData;
		}

		public virtual PlayerDeck ConvertToPlayerDeck(CustomDeckList customDeckList, string heroId)
		{
			PlayerDeck playerDeck = new PlayerDeck
			                           {
				                           Name = customDeckList.DeckName,
				                           Id = customDeckList.DeckFileName,
				                           Theme = customDeckList.ThemeName,
				                           HeroId = heroId
			                           };
			playerDeck.Cards.AddRange(StripPowerCards(customDeckList.Cards));

			// This looks the id up in the provider's collection. The deck built here has not been
			// added to it, so a delta is recorded only if a deck with the same file-name id is
			// already stored.
			PlayerDeckProvider.MarkDeckAsModified(playerDeck.Id);
			return playerDeck;
		}

		private System.Collections.Generic.IEnumerable<int> StripPowerCards(System.Collections.Generic.IList<int> cardList)
		{
			var strippedList = new System.Collections.Generic.List<int>();
			// For example, ids 5, 9, 12, where 9 is a power card, give 5, 12.
			for (int i = 0; i < cardList.Count; i++)
			{
				int currentCardId = cardList[i];

				bool isPower = CardDataProvider.GetCardData(currentCardId).IsPower;
				if (!isPower)
				{
					strippedList.Add(currentCardId);
				}
			}
			return strippedList;
		}
	}
}
