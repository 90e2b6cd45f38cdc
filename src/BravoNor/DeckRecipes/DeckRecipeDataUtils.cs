/*
 * Flattens a recipe's deck list into a map from card id to total copies. Entries that repeat an id
 * are summed, so two entries of 2 and 1 copies of the same id give 3.
 */
using System.Collections.Generic;
using BravoNor.Game;

namespace BravoNor.DeckRecipes
{
    public static class DeckRecipeDataUtils
    {
        public static Dictionary<int, int> ConvertToCardsAndCounts(DeckRecipeDefinition recipeDefinition)
        {
            Dictionary<int, int>    result  = new Dictionary<int, int>();
            foreach(CardEntry cardEntry in recipeDefinition.DeckList.Cards.CardEntries)
            {
                int cardId = cardEntry.CardGuid;
                if (result.ContainsKey(cardId))
                {
                    result[cardId] += cardEntry.NumCopies;
                }
                else
                {
                    result[cardId] = cardEntry.NumCopies;
                }
            }

            return result;
        }
    }
}
