/*
 * Builds a debug pick-list of the player's sellable cards and, when one is picked, sends a request
 * to remove one copy, then rebuilds the list after a successful reply. Unlike the buy node, it
 * starts from the local inventory's owned-card dictionary and looks up each card's data by id. The
 * constructor fills the list before subscribing SellACard to the inherited PickedCardSignal, and
 * OnCompletionRefreshInventory repeats the same fill.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Crafting;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Utilities;

namespace BravoNor.Inventory
{
	public class CraftingSellCardDebugEntryNode : PickCardDebugEntryNode
	{
		private readonly PlayerInventoryHolder PlayerInventoryHolder;
		private readonly CardDataProvider CardDataProvider;
		private readonly LocalizationMapper LocalizationMapper;
		private readonly CraftCardSignal CraftCardSignal;

		public CraftingSellCardDebugEntryNode(PlayerInventoryHolder inventoryHolder, CardDataProvider cardDataProvider, LocalizationMapper locMapper, CraftCardSignal craftSignal)
		{
			PlayerInventoryHolder = inventoryHolder;
			CardDataProvider = cardDataProvider;
			LocalizationMapper = locMapper;
			CraftCardSignal = craftSignal;

			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			var cardNameAndGuidPairs = CollateNamesAndGuids(inventory.Cards);
			UpdateCardNamesAndRecords(cardNameAndGuidPairs);
			PickedCardSignal.AddListener(SellACard);
		}

		private void SellACard(int card)
		{
			// An amount of -1 asks for one copy to be taken away.
			CraftCardRequest req = new CraftCardRequest()
			{
				Dto = new CraftCardDto() { cardId = card, amount = -1 },
				OnCompletionArgIsSuccess = OnCompletionRefreshInventory
			};
			CraftCardSignal.Dispatch(req);
		}

		/***************************************************************** 
		/* Helper methods for processing data returned from Service 
		/*****************************************************************/
		private List<KeyValuePair<string, int>> CollateNamesAndGuids(Dictionary<int, int> ownedCards)
		{
			// Capacity is the owned-card count, an upper bound since filtered cards are skipped.
			List<KeyValuePair<string, int>> recordsAsList = new List<KeyValuePair<string, int>>(ownedCards.Count);
			foreach (var kvp in ownedCards)
			{
				var card = CardDataProvider.GetCardData(kvp.Key);
				// Skips unknown ids, zero or negative owned counts, "Silver" set cards, and cards
				// with no positive CraftingSell value.
				if (card == null || kvp.Value <= 0 || card.Set == "Silver" || card.CraftingSell <= 0)
				{
					continue;
				}

				string nameKey = card.PrefabName;
				// Placeholder 2 is the sell value and 1 the owned count, so 3 copies selling for
				// 20 read "Name[20]: 3".
				string name = string.Format("{0}[{2}]: {1}",
						LocalizationMapper.TranslateString(CardTextConstants.GetName(nameKey)),
						kvp.Value, card.CraftingSell);
				int id = kvp.Key;
				var rec = new KeyValuePair<string, int>(name, id);
				recordsAsList.Add(rec);
			}
			recordsAsList.Sort((a, b) => { return string.Compare(a.Key, b.Key, StringComparison.OrdinalIgnoreCase); });
			return recordsAsList;
		}

		/***************************************************************** 
		/* Command invoked on receiving card list, populate debug menus 
		/*****************************************************************/
		private void OnCompletionRefreshInventory(bool success) 
		{
			// A failed request leaves the current list untouched.
			if (!success)
			{
				return;
			}

			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			var cardNameAndGuidPairs = CollateNamesAndGuids(inventory.Cards);
			UpdateCardNamesAndRecords(cardNameAndGuidPairs);
		}
	}
}
