/*
 * Fills a card count holder from the player's saved deck and inventory. The deck list can be
 * replaced by an override set beforehand.
 */
using BravoNor.Core.Utilities;
using BravoNor.Decks;
using BravoNor.Game;
using BravoNor.Core.DeckEditor;
using BravoNor.Inventory;
using BravoNor.ScheduledEvents;
using System.Collections.Generic;
using BravoNor.Core.Services;

namespace BravoNor.DeckEditor
{
	public class PlayerDeckDeckEditorDataProvider : CardScreenDataProvider
	{
		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }
		
		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		[Inject]
		public AvailableCardsService AvailableCardsService { private get; set; }

		[Inject]
		public HeroDataService HeroDataService { private get; set; }

		public string DeckId;
		public List<int> OverrideDeckContentsWhenFillingHolder;
		
		public void SetDeckContentsOverride(List<int> overrideDeck)
		{
			OverrideDeckContentsWhenFillingHolder = overrideDeck;
		}
		
		public void AddCardsToHolder(CardScreenCardCountHolder holder)
		{
			var deck = PlayerDeckProvider.FindDeckById(DeckId);
			var heroConfig = HeroDataService.GetHero(deck.HeroId);
				
			for(int index = 0; index < heroConfig.SuperpowerCardIds.Count; ++index)
			{
				holder.AddCard(heroConfig.SuperpowerCardIds[index], CardLocation.Superpower, 1);
			}

			// A null override falls back to the saved deck. Each list entry adds one copy, so a
			// card listed twice counts as two.
			var deckContentsToUse = OverrideDeckContentsWhenFillingHolder ?? deck.Cards;
			
			for(int index = 0; index < deckContentsToUse.Count; ++index)
			{
				holder.AddCard(deckContentsToUse[index], CardLocation.Deck, 1);
			}
			
			var inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			var cards = new List<CardData>();
			AvailableCardsService.GetAllCards(cards);
			foreach (CardData cardData in cards)
			{
				int cardId = cardData.Id;
				int numOwned = inventory.Cards.ContainsKey(cardId) ? inventory.Cards[cardId] : 0;
				
				int numToInventory = holder.GetCardCount(cardId, CardLocation.Deck);
				// Deck copies are trimmed to the owned count. Three copies in the deck but two
				// owned removes one.
				while (numToInventory > numOwned)
				{
					// clear out cards in the deck that you don't own
					holder.RemoveCard(cardId, CardLocation.Deck);
					--numToInventory;
				}

				// The trim above runs even for cards the hero can't use in the main deck. Those
				// cards are then left out of the collection.
				if (!DeckEditorUtils.IsCardAllowedInMainDeck(heroConfig, cardData))
				{
					continue;
				}
				
				// The Owned location gets the spare copies. Owning 3 with 2 in the deck gives 1. A
				// card owned zero times instead gets a single Unowned entry.
				var unOwnedCardCount = numOwned - numToInventory;
				if (numOwned == 0)
				{
					holder.AddCard(cardId, CardLocation.Unowned, 1);
				}
				else
				{
					holder.AddCard(cardId, CardLocation.Owned, unOwnedCardCount);
				}
			}
		}
	}
}
