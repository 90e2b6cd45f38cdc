/*
 * Builds a flat string dictionary from the local player's inventory. It holds a total hero count,
 * per-card counts for rarity R3 and then R4, copy totals per card color, and a flag for each owned
 * hero. BuildAttributes fills one dictionary in that fixed order. Each step rereads the inventory
 * and looks up card data through CardDataProvider, logging and skipping any card it cannot
 * describe. Every step uses Dictionary.Add, so a key produced twice across steps throws
 * ArgumentException and the whole GetAttributes call fails.
 */
namespace BravoNor.Draper
{
    using System;
    using System.Collections.Generic;
    using Core.Utilities;
    using Engine;
    using Engine.Components;
    using Inventory;
    using strange.extensions.injector.api;

    /// <summary>
    /// Reports heroes owned, counts of rarity R3 and R4 cards, per-color card totals, and flags for
    /// owned heroes.
    /// </summary>
    public class TeamInfoDraperAttributesProvider : DraperAttributesProviderInterface
    {
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public virtual Dictionary<string, string> GetAttributes()
        {
            return BuildAttributes();
        }

        string GetTotalHeroesOwned()
        {
            var playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            // Counts every entry in Heroes, including entries with a zero count or an empty id,
            // which the per-hero flags added later leave out.
            return playerInventory.Heroes.Count.ToString();
        }

        Dictionary<string, string> BuildAttributes()
        {
            var attributesDictionary = new Dictionary<string, string>();
            attributesDictionary.Add("TotHeroesOwned", GetTotalHeroesOwned());
            // The R3 pass, the R4 pass and the color pass each scan the full card list, so a card
            // with no data is logged three times per call.
            AddR3Attributes(attributesDictionary);
            AddR4Attributes(attributesDictionary);
            AddCardColorAttributes(attributesDictionary);
            AddListOfHeroesOwnedAttributes(attributesDictionary);
            return attributesDictionary;
        }

        void AddR3Attributes(Dictionary<string, string> attributesDictionary)
        {
            AddRarityAttributes(attributesDictionary, RarityValue.R3);
        }

        void AddR4Attributes(Dictionary<string, string> attributesDictionary)
        {
            AddRarityAttributes(attributesDictionary, RarityValue.R4);
        }

        /// <summary>
        /// Adds "{cardId}_count" for each owned card of this rarity. Cards with no card data are
        /// logged and skipped.
        /// </summary>
        void AddRarityAttributes(Dictionary<string, string> attributesDictionary,
                                 RarityValue rarityValue)
        {
            var inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            foreach (var cardData in inventory.Cards)
            {
                var cardId = cardData.Key;
                var cardDescription = CardDataProvider.GetCardData(cardId);
                if (cardDescription == null)
                {
                    ChannelLogger.LogError("INV",
                                           string.Format("Unable to get card data for cardId:{0}", cardId));
                    continue;
                }
                // Rarity is stored as an int, so the enum is cast before comparing. A card of any
                // other rarity adds nothing here.
                if (cardDescription.Rarity == (int)rarityValue)
                {
                    string keyWithCountSuffix = cardId + "_count";
                    // The inventory value is the number of copies held, e.g. 2 copies gives "2".
                    string countInInventory = cardData.Value.ToString();
                    // Add throws on a repeated key, so these keys must not clash with others in
                    // this dictionary.
                    attributesDictionary.Add(keyWithCountSuffix, countInInventory);
                }
            }
        }

        /// <summary>
        /// Sums copies per card color, not distinct cards, e.g. 3 + 2 copies of one color gives
        /// "CountOfClass{color}" = "5". Colorless cards are left out.
        /// </summary>
        void AddCardColorAttributes(Dictionary<string, string> attributesDictionary)
        {
            var inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            var classToNumberOfCardsDictionary = new Dictionary<CardColor, int>();
            foreach (var cardData in inventory.Cards)
            {
                var cardDescription = CardDataProvider.GetCardData(cardData.Key);
                if (cardDescription == null)
                {
                    ChannelLogger.LogError("INV",
                                           string.Format("Unable to get card data for cardId:{0}", cardData.Key));
                    continue;
                }
                var cardClass = cardDescription.Color;
                if (cardClass == CardColor.None)
                    continue;
                // The first card seen of a color creates its entry at 0, so the addition below
                // works for every color.
                if (!classToNumberOfCardsDictionary.ContainsKey(cardClass))
                {
                    classToNumberOfCardsDictionary.Add(cardClass, 0);
                }
                // Adds the copy count and not 1, e.g. entries with 3 and 2 copies of one color
                // total 5.
                classToNumberOfCardsDictionary[cardClass] += cardData.Value;
            }
            foreach (var colorCount in classToNumberOfCardsDictionary)
            {
              // The key is "CountOfClass" followed by the enum's ToString name. Colors with no
              // cards add no key.
              attributesDictionary.Add("CountOfClass" + colorCount.Key, colorCount.Value.ToString());
            }
        }

        /// <summary>
        /// Flags only heroes with a non-empty id and a positive count.
        /// </summary>
        void AddListOfHeroesOwnedAttributes(Dictionary<string, string> attributesDictionary)
        {
            var inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            foreach (var heroId in inventory.Heroes.Keys)
            {
                // The count is read again by key inside the key loop, so only a positive count
                // adds a flag.
                if (!string.IsNullOrEmpty(heroId) && inventory.Heroes[heroId] > 0)
                {
                    // The flag's value is always "True"; a hero that isn't owned has no key at
                    // all.
                    attributesDictionary.Add(String.Format("Hero{0}owned", heroId), true.ToString());
                }
            }
        }
    }
}
