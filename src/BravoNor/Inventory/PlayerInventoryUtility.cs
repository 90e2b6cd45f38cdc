/*
 * Static helpers that read and update card-count dictionaries keyed by card id and hero
 * dictionaries keyed by hero id. A missing key reads as zero or false instead of throwing. Adding
 * creates the entry when it is absent.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.UI;

namespace BravoNor.Inventory
{
    public class PlayerInventoryUtility
    {
        /// <summary>
        /// Hero id constants; the methods in this class do not reference them.
        /// </summary>
        public const string DEFAULT_PLANT_HERO_ID = "Penelopea";
        public const string DEFAULT_ZOMBIE_HERO_ID = "CptBrainz";

        public static void AddCardToInventory(int cardGuid, Dictionary<int, int> cardsInventory, int quantity = 1)
        {
            // Example: adding 2 of card 7 to an empty dictionary stores 2, and adding 1 more makes
            // 3. A negative quantity is not rejected and lowers the count.
            if (!cardsInventory.ContainsKey(cardGuid))
            {
                cardsInventory[cardGuid] = quantity;
            }
            else
            {
                cardsInventory[cardGuid] += quantity;
            }
        }

        public static void AddHeroToInventory(string heroId, Dictionary<string, int> heroesInventory)
        {
            // Overwrites any existing value with 1.
            heroesInventory[heroId] = 1;
        }

        public static bool HasHero(string heroId, Dictionary<string, int> heroesInventory)
        {
            return heroesInventory.ContainsKey(heroId);
        }

        /// <summary>
        /// Returns the stored value, or 0 when the hero is absent; GetHeroInventoryCount below
        /// computes the same result.
        /// </summary>
        public static int GetHeroLevel(string heroId, Dictionary<string, int> heroesInventory)
        {
            if (!HasHero(heroId, heroesInventory))
            {
                return 0;
            }
            return heroesInventory[heroId];
        }

        public static int GetCardInventoryCount(int cardGuid, Dictionary<int, int> cardsInventory)
        {
            if (!cardsInventory.ContainsKey(cardGuid))
            {
                return 0;
            }
            return cardsInventory[cardGuid];
        }

        public static int GetHeroInventoryCount(string heroId, Dictionary<string, int> heroesInventory)
        {
            if (!heroesInventory.ContainsKey(heroId))
            {
                return 0;
            }
            return heroesInventory[heroId];
        }

        public static bool HasAtLeastOfCard(int cardGuid, int desiredAmount, Dictionary<int, int> cardsInventory)
        {
            // A zero or negative amount throws instead of trivially returning true.
            if (desiredAmount <= 0)
            {
                throw new InvalidOperationException("Desired amount must be positive.");
            }

            // An absent card reads as not owned. Example: owning 3 and asking for 4 returns false.
            if (cardsInventory.ContainsKey(cardGuid))
            {
                return cardsInventory[cardGuid] >= desiredAmount;
            }
            return false;
        }
    }
}
