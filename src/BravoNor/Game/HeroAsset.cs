/*
 * Holds a hero's authored data as a Unity asset and turns it into a HeroConfig, which is also what
 * it returns as its JSON object. ToHeroConfig copies the simple fields and folds the colour list
 * into one value through GetCombinedColor. It expands the superpower card entries into repeated
 * card ids and converts each level through HeroLevelAsset.ToHeroLevelConfig. GenerateStrings
 * registers the asset name under its name localization key.
 */
using UnityEngine;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Engine.Components;
using BravoNor.Utilities;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class HeroAsset : ScriptableObject, JsonEnabledAssetProcessor, LocalizedStringGenerator, HeroDataConverter
    {
        public FactionType Faction;
        public string HeroAssetId;
        public CardEntryGroup SuperpowerCards;
        public List<CardColor> Colors;
        public string DescriptionLocTag;
        public List<HeroLevelAsset> Levels;

        public HeroConfig ToHeroConfig()
        {
            // The Unity asset name, not HeroAssetId, becomes the config Guid; the same name keys
            // the localized hero name in GenerateStrings.
            HeroConfig config = new HeroConfig()
            {
                Guid = name,
                Faction = Faction,
                AssetId = HeroAssetId,
                Colors = GetCombinedColor(),
                DescriptionLocTag = DescriptionLocTag,
            };
            
            // An entry with NumCopies 3 adds its CardGuid three times, and zero or negative copies
            // add nothing; ids keep entry order.
            foreach (CardEntry entry in SuperpowerCards.CardEntries)
            {
                for (int i = 0; i < entry.NumCopies; i++)
                {
                    config.SuperpowerCardIds.Add(entry.CardGuid);
                }
            }

            foreach (HeroLevelAsset level in Levels)
            {
                config.levels.Add(level.ToHeroLevelConfig());
            }

            return config;
        }

        /// <summary>
        /// Sums the listed colours onto None, so colour values are expected to combine by
        /// addition; listing the same colour twice adds it twice rather than merging it.
        /// </summary>
        public CardColor GetCombinedColor()
        {
            CardColor color = CardColor.None;
            foreach (CardColor colorEntry in Colors)
            {
                color = color + (int)colorEntry;
            }
            return color;
        }

        public void GenerateStrings(LocalizedStringWriter writer)
        {
            // The asset name is used both to build the key and as the string's text.
            writer.AddString(HeroTextConstants.GetNameLocKey(name), name);
        }

        public object ToJsonObject()
        {
            return ToHeroConfig();
        }
    }
}
