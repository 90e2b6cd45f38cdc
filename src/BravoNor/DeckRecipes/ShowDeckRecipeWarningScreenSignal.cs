/*
 * Signal and its payload for showing the recipe warning screen with a completion callback.
 */
using System;
using strange.extensions.signal.impl;

namespace BravoNor.DeckRecipes
{
    public class ShowDeckRecipeWarningScreenSignal : Signal<ShowDeckRecipeWarningScreenConfig>
    {
    }

    public class ShowDeckRecipeWarningScreenConfig
    {
        public Action OnComplete;
    }
}
