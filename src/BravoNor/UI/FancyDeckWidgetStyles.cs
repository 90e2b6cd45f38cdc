/*
 * Holds the preset widget data and progress bar colors for deck widgets, with a lookup of recipe
 * style by rarity.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.UI
{
    public class FancyDeckWidgetStyles : ScriptableObject
    {
        public List<DeckWidgetRarityToStyle> RecipeRarityAndStyle;
        public Color RecipeProgressBarLockedColor;
        public Color RecipeProgressBarUnlockThresholdColor;
        public Color RecipeProgressBarUnlockedColor;
        public Color RecipeProgressBarCompleteColor;

        public FancyDeckWidgetData CustomDeckStyle;
        public FancyDeckWidgetData InvalidCustomDeckStyle;
        public FancyDeckWidgetData CreateNewDeckButtonStyle;

        /// <summary>
        /// Returns the style of the first entry whose rarity matches. When no entry matches, it
        /// returns a fresh default FancyDeckWidgetData.
        /// </summary>
        public FancyDeckWidgetData GetRecipeStyleForRarity(RarityValue rarity)
        {
            foreach (var rarityStyle in RecipeRarityAndStyle)
            {
                if (rarityStyle.Rarity == rarity)
                {
                    return rarityStyle.Style;
                }
            }

            return new FancyDeckWidgetData(); // backup, just in case we don't have a style for a rarity
        }
    }
}
