/*
 * Holds a player's owned items and balances: card and hero counts, per-event progress, named
 * currencies, gem and silver totals, sparks, unopened booster packs, install time, event points
 * and daily battle progress. Gems and silver are kept as earned/purchased and acquired/spent
 * totals and are combined on request. Clone produces an independent copy, and ToString builds a
 * multi-line debug dump from helper builders.
 */
using FullSerializer;
using BravoNor.Engine.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BravoNor.Engine.Data
{
    public class PlayerInventory
    {
        /// <summary>
        /// Maps an integer card key to the number held; ToString prints each pair as a key and a
        /// count.
        /// </summary>
        public Dictionary<int, int> Cards = new Dictionary<int, int>();
        public Dictionary<string, int> Heroes = new Dictionary<string, int>();
        public Dictionary<string, EventProgress> Events = new Dictionary<string, EventProgress>();
        public Dictionary<string, int> Currencies = new Dictionary<string, int>();
        /// <summary>
        /// Balances are kept as running totals and combined by GetTotalGems and GetAvailableSilver
        /// rather than stored as single numbers.
        /// </summary>
        public int GemsEarned;
        public int GemsPurchased;
        public int SilverAcquired;
        public int SilverSpent;
        public int Sparks;
        public List<UnopenedBoosterPack> UnopenedBoosterPacks = new List<UnopenedBoosterPack>();
        public long InstallDate;
        /// <summary>
        /// Private cache for GetInstallDateTime; Clone does not copy it, so a clone rebuilds it on
        /// first use.
        /// </summary>
        private DateTime? InstallDateTime;
        public int EventPoints;

        //Daily Battles
        public Dictionary<string, List<int>> DailyBattleProgress = new Dictionary<string, List<int>>();

        /// <summary>
        /// Skipped by FullSerializer, so it does not survive a JSON round trip, although Clone
        /// copies it.
        /// </summary>
        [fsIgnore]
        public string BatchIdentifier;

        /// <summary>
        /// Scalars are copied by value and the card, hero and currency maps are copied entry by
        /// entry. Packs and events are cloned, and daily battle lists are copied into new lists, so
        /// changing the clone does not alter this inventory.
        /// </summary>
        public PlayerInventory Clone()
        {
            int gemsEarned = GemsEarned;
            int gemsPurchased = GemsPurchased;
            int silverAcquired = SilverAcquired;
            int silverSpent = SilverSpent;
            int sparks = Sparks;
            long installDate = InstallDate;
            string batchIdentifier = BatchIdentifier;
            int eventPoints = EventPoints;
            PlayerInventory clone = new PlayerInventory()
            {
                GemsEarned = gemsEarned,
                GemsPurchased = gemsPurchased,
                SilverAcquired = silverAcquired,
                SilverSpent = silverSpent,
                Sparks = sparks,
                InstallDate = installDate,
                BatchIdentifier = batchIdentifier,
                EventPoints = eventPoints
            };

            foreach (var kvp in Cards)
            {
                clone.Cards[kvp.Key] = kvp.Value;
            }

            foreach (var kvp in Heroes)
            {
                clone.Heroes[kvp.Key] = kvp.Value;
            }

            foreach (var pack in UnopenedBoosterPacks)
            {
                clone.UnopenedBoosterPacks.Add(pack.Clone());
            }

            foreach (var item in Events)
            {
                clone.Events[item.Key] = item.Value.Clone();
            }

            foreach (var kvp in Currencies)
            {
                clone.Currencies[kvp.Key] = kvp.Value;
            }

            foreach (var kvp in DailyBattleProgress)
            {
                clone.DailyBattleProgress[kvp.Key] = new List<int>(kvp.Value);
            }

            return clone;
        }

        public int GetTotalGems()
        {
            // Sum of both gem totals; for example 30 earned and 20 purchased give 50, and the sum
            // is not checked for overflow.
            return GemsEarned + GemsPurchased;
        }

        public int GetAvailableSilver()
        {
            // Acquired minus spent; for example 500 and 120 give 380, and the result goes negative
            // when more has been spent than acquired.
            return SilverAcquired - SilverSpent;
        }

        public virtual DateTime GetInstallDateTime()
        {
            // A zero install value returns DateTimeUtils.Epoch without caching, so a value set
            // later is still picked up. A nonzero value is converted once and kept, even if
            // InstallDate changes afterwards.
            if (!InstallDateTime.HasValue)
            {
                if (InstallDate == 0)
                {
                    return DateTimeUtils.Epoch;
                }
                InstallDateTime = DateTimeUtils.UnixTimestampInSecondsToDateTime(InstallDate);
            }

            return InstallDateTime.Value;
        }

        public override string ToString()
        {
            return $"cards:\n{BuildCardString()}" +
                   $"buildHeroString:\n{BuildHeroString()}" +
                   $"installDate: {InstallDate}\n" +
                   $"eventPoints: {EventPoints}\n" +
                   $"events: {DictionaryUtilities.ToDebugString(Events)}, \n" +
                   $"currencies:\n{BuildCurrenciesString()}, \n" +
                   $"DailyBattles:{BuildDailyBattlesString()}";
        }

        private string BuildCardString()
        {
            var buildCardString = new StringBuilder();

            foreach (KeyValuePair<int, int> kvp in Cards)
                buildCardString.Append($"cardKey {kvp.Key}: count: {kvp.Value}\n");

            buildCardString.Append("\n");
            return buildCardString.ToString();
        }

        private string BuildHeroString()
        {
            var heroString = new StringBuilder();

            foreach (KeyValuePair<string, int> kvp in Heroes)
                heroString.Append($"heroKey {kvp.Key}: count: {kvp.Value}\n");

            heroString.Append("\n");
            return heroString.ToString();
        }

        private string BuildCurrenciesString()
        {
            var sb = new StringBuilder();

            foreach (KeyValuePair<string, int> kvp in Currencies)
                sb.Append($" {kvp.Key}: {kvp.Value}\n");

            sb.Append("\n");
            return sb.ToString();
        }

        private string BuildDailyBattlesString()
        {
            var sb = new StringBuilder();

            // Unlike the other helpers, this one adds no newlines; it writes each entry as a
            // bracketed key, a colon and the list joined with commas by ListUtilities.
            foreach (KeyValuePair<string, List<int>> kvp in DailyBattleProgress)
                sb.Append($"[{kvp.Key}:{ListUtilities.ListToString(kvp.Value, ",")}]");

            return sb.ToString();
        }
    }
}
