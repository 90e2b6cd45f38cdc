/*
 * ScriptableObject holding sprites, styles and localisation keys for deck widgets, with sprite
 * lookups by hero id or recipe id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI
{
    public class FancyDeckWidgetAssets : ScriptableObject
    {
        public List<HeroAndDeckSprite> DefaultDeckSprites = new List<HeroAndDeckSprite>();
        public List<DeckRecipeAndIcon> DeckRecipeSprites = new List<DeckRecipeAndIcon>();
        public FancyDeckWidgetStyles Styles;

        public Sprite DefaultDeckRecipeSprite;

        public string TooFewCardsLocKey;
        public string TooManyCardsLocKey;
        
        public Sprite GetDefaultDeckSpriteForHero(string heroId)
        {
            // Matches on HeroId. Unlike the recipe lookup, there is no fallback sprite here.
            return DefaultDeckSprites.Find(arg => arg.HeroId == heroId).DefaultDeckSprite;
        }

        public Sprite GetDeckRecipeSprite(string recipeId)
        {
            // A recipe id with no matching entry falls back to DefaultDeckRecipeSprite instead of
            // failing.
            int index = DeckRecipeSprites.FindIndex(arg => arg.RecipeId == recipeId);
            if (index >= 0)
            {
                return DeckRecipeSprites[index].DeckRecipeSprite;
            }
            return DefaultDeckRecipeSprite;
        }
    }
}
