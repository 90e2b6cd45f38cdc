/*
 * Builds a debug pick-list of buyable cards and, when one is picked, sends a request to craft one
 * copy, then rebuilds the list after a successful reply. The constructor stores its collaborators,
 * subscribes BuyACard to the inherited PickedCardSignal, then fills the list once. RefreshData
 * gathers every card from CardDataProvider plus the local inventory, CollateNamesAndGuids filters
 * and labels them, and UpdateCardNamesAndRecords hands the sorted label/id pairs to the base node.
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
	public class CraftingBuyCardDebugEntryNode : PickCardDebugEntryNode
	{
		private readonly PlayerInventoryHolder PlayerInventoryHolder;
		private readonly CardDataProvider CardDataProvider;
		private readonly LocalizationMapper LocalizationMapper;
		private readonly CraftCardSignal CraftCardSignal;

		public CraftingBuyCardDebugEntryNode(PlayerInventoryHolder inventoryHolder, CardDataProvider cardDataProvider, LocalizationMapper locMapper, CraftCardSignal craftSignal)
		{
			PlayerInventoryHolder = inventoryHolder;
			CardDataProvider = cardDataProvider;
			LocalizationMapper = locMapper;
			CraftCardSignal = craftSignal;

			// The listener is attached before the first fill, so the list is live as soon as
			// construction ends.
			PickedCardSignal.AddListener(BuyACard);
			RefreshData();
		}

		private void BuyACard(int card)
		{
			// An amount of 1 asks for one added copy; the completion callback receives whether the
			// request succeeded.
			CraftCardRequest req = new CraftCardRequest()
			{
				Dto = new CraftCardDto() { cardId = card, amount = 1 },
				OnCompletionArgIsSuccess = OnCompletionRefreshInventory
			};
			CraftCardSignal.Dispatch(req);
		}

		/***************************************************************** 
		/* Helper methods for processing data returned from Service 
		/*****************************************************************/
		private List<KeyValuePair<string, int>> CollateNamesAndGuids(Dictionary<int, int> ownedCards, List<CardData> allCards)
		{
			List<KeyValuePair<string, int>> recordsAsList = new List<KeyValuePair<string, int>>();
			for (int i = 0; i < allCards.Count; ++i)
			{
				CardData card = allCards[i];
				// Skips null entries, cards whose Set is "Silver", and cards with no positive
				// CraftingBuy cost.
				if (card == null || card.Set == "Silver" || card.CraftingBuy <= 0)
				{
					continue;
				}

				string nameKey = card.PrefabName;
				// Cards missing from the owned dictionary show as 0 owned.
				int numOwned = (ownedCards.ContainsKey(card.Id)) ? ownedCards[card.Id] : 0;
				// Placeholder 2 is the cost and 1 the owned count, so a card named Bolt costing
				// 100 with 2 owned reads "Bolt[100]: 2".
				string name = string.Format("{0}[{2}]: {1}",
						LocalizationMapper.TranslateString(CardTextConstants.GetName(nameKey)),
						numOwned, card.CraftingBuy);
				var rec = new KeyValuePair<string, int>(name, card.Id);
				recordsAsList.Add(rec);
			}
			// Sorts by the display label, ignoring case, so each id stays paired with its label.
			recordsAsList.Sort((a, b) => { return string.Compare(a.Key, b.Key, StringComparison.OrdinalIgnoreCase); });
			return recordsAsList;
		}

		/***************************************************************** 
		/* Command invoked on receiving card list, populate debug menus 
		/*****************************************************************/
		private void OnCompletionRefreshInventory(bool success) 
		{
			// On failure the list keeps its old labels and counts.
			if (success)
			{
				RefreshData();
			}
		}

		private void RefreshData()
		{
			List<CardData> allCards = new List<CardData>();
			CardDataProvider.GetAllCards(allCards);
			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			var cardNameAndGuidPairs = CollateNamesAndGuids(inventory.Cards, allCards);
			UpdateCardNamesAndRecords(cardNameAndGuidPairs);
		}
	}
}
