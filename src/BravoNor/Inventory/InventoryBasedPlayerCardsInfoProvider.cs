/*
 * Summarises how much of one card set the local player owns by walking the set's purchasable cards
 * and looking each one up in the local inventory's card counts. The purchasable list for a set is
 * built once from CardDataProvider, filtered with IsPurchasable, and cached by set name, so later
 * calls reuse it. Owned counts are summed twice: once as owned, and once clamped to the per-deck
 * maximum. This gives separate totals for all copies owned and for copies usable in a deck.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    public class InventoryBasedPlayerCardsInfoProvider : PlayerCardsInfoProvider
    {
        public const int TOKEN_ZOMBIE_CARD_ID = 50;
        /// <summary>
        /// Per-card cap used both to clamp the playable count and as the number of copies that make
        /// one card complete in a set.
        /// </summary>
        public const int MAX_NUMBER_OF_GIVEN_CARD_IN_DECK = 4;

        /// <summary>
        /// Filled lazily by GetAllCardsForSet; entries are never removed or refreshed by this
        /// class.
        /// </summary>
        private readonly Dictionary<string, List<CardData>> AllPurchasableCardsDataBySet = new Dictionary<string, List<CardData>>();

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public PlayerCardsSetInfo GetInfoForSet(string setName)
        {
            PlayerCardsSetInfo playerCardsSetInfo = new PlayerCardsSetInfo(setName);

            List<CardData> allCardsInSet = GetAllCardsForSet(setName);
            PlayerInventory playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            for (int cardIndex = 0; cardIndex < allCardsInSet.Count; cardIndex++)
            {
                int amountOwned;
                // TryGetValue leaves amountOwned at 0 for a card not in the inventory, so an
                // unowned card adds nothing to the owned totals but still adds 4 to the
                // complete-set total.
                playerInventory.Cards.TryGetValue(allCardsInSet[cardIndex].Id, out amountOwned);
                // Example: owning 6 copies adds 4 here and 6 to TotalCardsOwnedInSet; owning 2
                // adds 2 to both.
                playerCardsSetInfo.PlayableCardsOwnedInSet += ClampCardInventoryToMaxInDeck(amountOwned);
                playerCardsSetInfo.TotalCardsOwnedInSet += amountOwned;
                playerCardsSetInfo.TotalNumberOfCardsInCompleteSet += MAX_NUMBER_OF_GIVEN_CARD_IN_DECK;
                playerCardsSetInfo.NumberOfDistinctCardsInSet++;
            }
            return playerCardsSetInfo;
        }

        public bool IsPurchasable(CardData cardData)
        {
            return cardData.IsPower == false
                   && cardData.IsPrimaryPower == false
                   && cardData.Usable == true
                   && cardData.Id != TOKEN_ZOMBIE_CARD_ID;
        }

        private List<CardData> GetAllCardsForSet(string setName)
        {
            if (!AllPurchasableCardsDataBySet.ContainsKey(setName))
            {
                List<CardData> allCardsInSet = new List<CardData>();
                CardDataProvider.GetAllCardsInSet(allCardsInSet, setName);

                // Iterates backwards so that RemoveAt does not shift the indices still to be
                // visited.
                for (int i = allCardsInSet.Count - 1; i >= 0; i--)
                {
                    if (!IsPurchasable(allCardsInSet[i]))
                    {
                        allCardsInSet.RemoveAt(i);
                    }
                }

                AllPurchasableCardsDataBySet.Add(setName, allCardsInSet);
            }

            return AllPurchasableCardsDataBySet[setName];
        }

        private int ClampCardInventoryToMaxInDeck(int cardsOfIdOwned)
        {
            // Clamps to the range 0..4, so a negative count contributes 0 and a count of 9
            // contributes 4.
            return System.Math.Min(MAX_NUMBER_OF_GIVEN_CARD_IN_DECK, System.Math.Max(0, cardsOfIdOwned));
        }
    }
}
