/*
 * Serializable pairing of a recipe id with its deck recipe sprite.
 */
using System;
using UnityEngine;

namespace BravoNor.UI
{
    [Serializable]
    public struct DeckRecipeAndIcon
    {
        public String RecipeId;
        public Sprite DeckRecipeSprite;
    }
}
