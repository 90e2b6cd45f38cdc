/*
 * Builds the collection card set for the Faction field. It walks every card from
 * AvailableCardsService, keeps those DeckEditorUtils allows for that faction, and adds each to the
 * holder as Owned with its inventory quantity or as Unowned with a count of 1.
 */
using System.Collections.Generic;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Utilities;
using BravoNor.DeckEditor;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.ScheduledEvents;

namespace BravoNor.CollectionScreen
{
	public class CollectionScreenDataProvider : CardScreenDataProvider
	{
		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public AvailableCardsService AvailableCardsService { private get; set; }

		/// <summary>
		/// Set by CollectionScreenController before counts are built; AddCardsToHolder filters on
		/// it.
		/// </summary>
		public FactionType Faction;

		public void AddCardsToHolder(CardScreenCardCountHolder holder)
		{
			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            var allCards = new List<CardData>();
			AvailableCardsService.GetAllCards(allCards);
			foreach (CardData cardData in allCards)
			{
				if (!DeckEditorUtils.IsCardAllowedForFaction(Faction, cardData))
				{
					continue;
				}
				int cardId = cardData.Id;
				// A card missing from the inventory counts as 0 copies.
				int qty = inventory.Cards.ContainsKey(cardId) ? inventory.Cards[cardId] : 0;
				
				if (qty == 0)
				{
					// An unowned card is added once, so the holder records it as a single type.
					holder.AddCard(cardId, CardLocation.Unowned, 1);
				}
				else
				{
					holder.AddCard(cardId, CardLocation.Owned, qty);
				}
			}
		}
	}
}
