/*
 * Fills a card count holder from the tutorial script rather than from the player's inventory. It
 * adds the script hero's superpowers, the scripted deck, and one Owned card per copy listed in
 * CardsToAdd. Script must be assigned before AddCardsToHolder runs, which the tutorial controller
 * does in SetConfig.
 */
using BravoNor.Game;
using System.Collections.Generic;
using BravoNor.Core.Services;

namespace BravoNor.DeckEditor.Ftue
{
	public class FtueDeckEditorDataProvider : CardScreenDataProvider
	{
		[Inject]
		public HeroDataService HeroDataService { private get; set; }

		public DeckEditorFtueScript Script;

		public void AddCardsToHolder(CardScreenCardCountHolder holder)
		{
			var hero = HeroDataService.GetHero(Script.HeroId);
			for (int index = 0; index < hero.SuperpowerCardIds.Count; ++index)
			{
				holder.AddCard(hero.SuperpowerCardIds[index], CardLocation.Superpower, 1);
			}

			for (var i = 0; i < Script.CardsInDeck.CardEntries.Count; i++)
			{
				var cardEntry = Script.CardsInDeck.CardEntries[i];
				int cardId = cardEntry.CardGuid;
				holder.AddCard(cardId, CardLocation.Deck, cardEntry.NumCopies);
				// Each deck card also gets an Owned entry with zero spare copies.
				holder.AddCard(cardId, CardLocation.Owned, 0);
			}

			// Copies are expanded into one list entry each. An entry with NumCopies 3 yields three
			// AddCard calls of one copy apiece.
			var cardsToAdd = GetCardsFromBoosterPacks();
			for (int i = 0; i < cardsToAdd.Count; i++)
			{
				var cardId = cardsToAdd[i];
				holder.AddCard(cardId, CardLocation.Owned, 1);
			}
		}
		
		private List<int> GetCardsFromBoosterPacks()
		{
			var cardsToAdd = new List<int>();
			
			for (var i = 0; i < Script.CardsToAdd.CardEntries.Count; i++)
			{
				var cardEntry = Script.CardsToAdd.CardEntries[i];
				int cardId = cardEntry.CardGuid;
				for(int j = 0; j < cardEntry.NumCopies; j++)
				{
					cardsToAdd.Add(cardId);
				}
			}
			
			return cardsToAdd;
		}
	}
}
