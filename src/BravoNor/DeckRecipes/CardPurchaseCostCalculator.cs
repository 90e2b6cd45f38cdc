/*
 * Prices a map of cards to purchase in gems or in sparks and exposes a calculation key.
 */
using System.Collections.Generic;

namespace BravoNor.DeckRecipes
{
    public interface CardPurchaseCostCalculator
    {
        int CostInGems(IDictionary<int, int> cardsToPurchase);
        int CostInSparks(IDictionary<int, int> cardsToPurchase);
        string GetCostCalculationKey();
    }

    /// <summary>
    /// Acquisition methods, with None at zero as the default.
    /// </summary>
    public enum DeckRecipeAcquisitionMethod
    {
        None,
        Craft,
        Silver,
        Booster,
        Buy
    }
}
