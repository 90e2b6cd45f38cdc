/*
 * Scriptable asset describing a deck recipe: its hero, deck list, rarity and theme, the store
 * offer ids used by the Buy Packs mini-store, its localization keys and an unlock threshold.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
    public class DeckRecipeDefinition : ScriptableObject
    {
        public HeroAsset Hero;
        public DeckAsset DeckList;
        public RarityValue Rarity;
        public DeckTheme DeckTheme;

        [Tooltip("Offer IDs that the 'Buy Packs' button will use to populate a mini-store. The packs will appear in this order in the mini-store, too.")]
        public List<string> BuyPacksOfferIds;

        [Tooltip("Offer IDs that the 'Buy Packs' button will use to populate a mini-store, if the \"HeroLevels\" feature is enabled. The packs will appear in this order in the mini-store, too.")]
        public List<string> BuyPacksOfferIdsForHeroLevels;

        public string TitleLocKey = "DeckTitle";
        public string DescriptionLocKey = "DeckDescription";
        public int UnlockThreshold = 20;

        public string GetDeckThemeName()
        {
            // Returns an empty string when no theme is assigned; under Unity's equality, a
            // destroyed theme also counts as null.
            return (DeckTheme == null ? string.Empty : DeckTheme.name);
        }
    }
}
