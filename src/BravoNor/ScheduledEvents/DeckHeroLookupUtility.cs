/*
 * Resolves a hero id from a deck id by first treating the id as a faction deck tied to a recipe,
 * then falling back to the player's custom decks. A null result means neither source knew the
 * deck.
 */
using System;
using UnityEngine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Decks;
using BravoNor.DeckRecipes;
using BravoNor.Game;

namespace BravoNor.ScheduledEvents
{
    public class DeckHeroLookupUtility
    {
        //Services
        [Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject] public RecipeDeckAssociator RecipeDeckAssociator { private get; set; }
        [Inject] public DeckRecipeProvider DeckRecipeProvider { private get; set; }

        /// <summary>
        /// A recipe match wins even if a custom deck has the same id, because the custom lookup
        /// runs only when the recipe path yields null.
        /// </summary>
        public string HeroIdForDeckId(string deckId)
        {
            //Localized here because we need to handle different code paths depending on whether this is a custom deck or a faction deck (factionDeckId refers to a recipe!)
            string HeroId = HeroIdForFactionDeckRecipe(deckId);

            if (HeroId == null)
            {
                HeroId = HeroIdForCustomDeckId(deckId);
            }

            return HeroId;
        }
        
        private string HeroIdForFactionDeckRecipe(string id)
        {
            string RecipeId = RecipeDeckAssociator.GetRecipeAssociatedWithDeck(id);

            // A null or empty recipe id both mean the deck has no recipe, so the caller falls back
            // to the custom deck path.
            if (string.IsNullOrEmpty(RecipeId))
            {
                return null;
            }

            DeckRecipeDefinition DeckDefinition = DeckRecipeProvider.TryFindDeckRecipe(RecipeId);

            return DeckDefinition != null ? DeckDefinition.Hero.ToHeroConfig().Guid : null;
        }

        private string HeroIdForCustomDeckId(string deckId)
        {
            PlayerDeck Deck = PlayerDeckProvider.FindDeckById(deckId);

            return Deck != null ? Deck.HeroId : null;
        }
    }
}
