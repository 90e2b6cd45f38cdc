/*
 * Signal that carries the context for showing the recipe info screen.
 */
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.CopernicusEvents;
using strange.extensions.signal.impl;

namespace BravoNor.DeckRecipes
{
    public class ShowDeckRecipeInfoScreenSignal : Signal<DeckRecipeInfoScreenContext>
    {
    }
}
