/*
 * Turns a recipe purchase into a single gem purchase request for the card copies the player lacks,
 * or logs an error and stops when none are lacking. The lacking cards come from injected ownership
 * data, and the request goes out through a signal.
 */
using LoggingChannels = BravoNor.Engine.LogChannels;
using BravoNor.Purchasing;
using BravoNor.Engine;

namespace BravoNor.DeckRecipes
{
    public class PurchaseDeckRecipeCommand : strange.extensions.command.impl.Command
    {
        /// <summary>
        /// Used as the platform SKU id whichever recipe is bought.
        /// </summary>
        public const string DECK_RECIPE_SKU_ID = "deckRecipe";
        public const string NO_UNOWNED_CARDS_ERROR_MSG = "No unowned cards to acquire for deck recipe";

        /// <summary>
        /// Both values come from the dispatched PurchaseDeckRecipeSignal.
        /// </summary>
        [Inject] public string                           DeckRecipeId                    { private get; set; }
        [Inject] public DeckRecipeOwnershipData          DeckRecipeOwnershipData         { private get; set; }
        [Inject] public CardPurchaseCostCalculator       CardPurchaseCostCalculator      { private get; set; }
        [Inject] public HandlePurchaseOrPopGemStoreSignal HandlePurchaseOrPopGemStoreSignal { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Buys the copies of the recipe's cards the player lacks, as one gem purchase at the
        /// calculator's price; with none lacking nothing is bought.
        /// </summary>
        public override void Execute()
        {
            // An empty set is not sent as a zero-cost purchase; it is logged on the MTX channel
            // with the recipe id.
            if (DeckRecipeOwnershipData.UnownedCards.Count == 0)
            {
                ChannelLogger.LogError(LoggingChannels.MTX, NO_UNOWNED_CARDS_ERROR_MSG + ": " + DeckRecipeId);
                return;
            }
            // The request gets its own copy, and the price is computed from that same copy, so
            // cost and contents match.
            var cards = new System.Collections.Generic.Dictionary<int, int>(DeckRecipeOwnershipData.UnownedCards);
            HandlePurchaseOrPopGemStoreSignal.Dispatch(new PurchaseRequest
            {
                PlatformSkuId = DECK_RECIPE_SKU_ID,
                Cards = cards,
                ExpectedCost = CardPurchaseCostCalculator.CostInGems(cards),
                CostCalculationKey = CardPurchaseCostCalculator.GetCostCalculationKey()
            });
        }
    }
}
