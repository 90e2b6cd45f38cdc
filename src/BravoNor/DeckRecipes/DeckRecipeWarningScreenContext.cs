/*
 * Holds the warning screen's completion callback and optional remaining-show count.
 */
using System;

namespace BravoNor.DeckRecipes
{
    public class DeckRecipeWarningScreenContext
    {
        //Required
        public Action   OnComplete;

        //Optional
        public int      WillShowThisManyMoreTimes;
    }
}
