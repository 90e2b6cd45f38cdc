using System.Collections.Generic;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.DeckRecipes
{
    /// <summary>
    /// The deck recipes currently offered to players.
    /// </summary>
    public class DeckRecipeList : ScriptableObject
    {
        public List<DeckRecipeDefinition> ActiveDeckRecipes;
    }
}
