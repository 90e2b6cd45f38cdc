/*
 * Signal carrying a string and a recipe's ownership data for purchase.
 */
using strange.extensions.signal.impl;

namespace BravoNor.DeckRecipes
{
    public class PurchaseDeckRecipeSignal : Signal<string, DeckRecipeOwnershipData>
    {
    }
}
