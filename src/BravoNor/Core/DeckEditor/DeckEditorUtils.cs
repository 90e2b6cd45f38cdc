/*
 * Decides card eligibility in three nested layers: any deck, a given faction, and a specific
 * hero's main deck, each adding one condition to the previous one.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Core.DeckEditor
{
    public static class DeckEditorUtils
    {
        public static bool IsCardAllowedInMainDeck(HeroConfig hero, CardData card)
        {
            // Colors are compared as bit flags, so a card passes if it shares at least one color
            // bit with the hero.
            return IsCardAllowedForFaction(hero.Faction, card)
                   && (hero.Colors & card.Color) != 0;
        }

        public static bool IsCardAllowedForFaction(FactionType faction, CardData card)
        {
            return IsCardAllowedInAnyDeck(card) && faction == card.Faction;
        }

        public static bool IsCardAllowedInAnyDeck(CardData card)
        {
            return card.Usable
                   && !card.IsPower
                   && !IgnoredSets.Contains(card.Set);
        }

        /// <summary>
        /// List.Contains compares set names with exact, case-sensitive equality, so each spelling
        /// must be listed separately.
        /// </summary>
        private static readonly List<string> IgnoredSets = new List<string> {
            "Token",
            "Cheats",
            "cheats",
            "Blank"
        };
    }
}
