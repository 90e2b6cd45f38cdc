/*
 * Signal carrying a level-up request: the hero id, the from and to levels, the per-currency costs
 * the caller expects, and a bool callback for the outcome.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Utilities;
using BravoNor.Inventory;
using strange.extensions.signal.impl;

namespace BravoNor.HeroLevel
{
    public class LevelUpHeroSignal : Signal<LevelUpHeroRequest>
    {
    }

    public class LevelUpHeroRequest
    {
        public string HeroId;
        public Dictionary<Currency, int> ExpectedCosts;
        public int FromLevel;
        public int ToLevel;

        public Action<bool> OnCompletionTrueMeansSucceeded;

        public override string ToString()
        {
            // Prints <null> when no expected costs are set.
            var costs = ExpectedCosts == null ? "<null>" : DictionaryUtilities.ToDebugString(ExpectedCosts);
            return $"HeroId: {HeroId}, FromLevel: {FromLevel}, ToLevel: {ToLevel}, ExpectedCosts: {costs}";
        }
    }
}
