using BravoNor.Purchasing;
using BravoNor.Engine;

namespace BravoNor.DeckRecipes
{
    public class PurchaseDeckRecipeCommand : strange.extensions.command.impl.Command
    {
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
    }
}
