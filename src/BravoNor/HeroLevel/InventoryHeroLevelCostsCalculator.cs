/*
 * Works out what leveling a hero would cost the local player and how far their inventory goes
 * toward it. CalculcateCostInfoForLevel first simulates paying each configured group cost, in list
 * order, from a copy of the inventory currencies. Earlier costs therefore reduce what later ones
 * can draw, and the real inventory stays untouched. The result records per-currency consumption,
 * per-group shortages and the currency lists of short groups. A progress summary is then added,
 * built from real inventory balances, the cost list and that consumption record.
 */
using LoggingChannels = BravoNor.Engine.LogChannels;
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Inventory;
using strange.extensions.injector.api;

namespace BravoNor.HeroLevel
{
    public class InventoryHeroLevelCostsCalculator : HeroLevelCostsCalculator
    {
        /// <summary>
        /// Group name that marks the gold cost; every other group name counts as shards in the
        /// required totals.
        /// </summary>
        public const string GOLD_CURRENCY_GROUP = "gold";

        [Inject]
        public CurrenciesConfigurationDataService CurrenciesConfigurationDataService { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public HeroLevelCostInfo CalculcateCostInfoForLevel(List<GroupCost> costs)
        {
            var costGroups = CurrenciesConfigurationDataService.GetCurrenciesConfiguration().groups;

            var costInfo = CalculateCostInfo(costs, costGroups);
            // Runs after CalculateCostInfo because the consumed-shard totals read the WillConsume
            // record it fills.
            var progress = CalculatelCostProgress(costs, costInfo, costGroups);
            costInfo.Progress = progress;

            return costInfo;
        }

        private HeroLevelCostInfo CalculateCostInfo(IEnumerable<GroupCost> costs, IDictionary<string, List<Currency>> costGroups)
        {
            var costInfo = new HeroLevelCostInfo();
            // This one copy is shared by all costs, so two costs can never both spend the same
            // balance.
            var currencyAvailableToConsume = ClonePlayerInventoryCurrency();
            foreach (var cost in costs)
            {
                ConsumeForCostGroup(costGroups, cost, currencyAvailableToConsume, costInfo);
            }

            return costInfo;
        }

        private Dictionary<string, int> ClonePlayerInventoryCurrency()
        {
            var playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory().Currencies;
            // The copy constructor copies the entries, so decrements made in the simulation leave
            // the player's inventory dictionary unchanged.
            return new Dictionary<string, int>(playerInventory);
        }

        private void ConsumeForCostGroup([NotNull] IDictionary<string, List<Currency>> costGroups, GroupCost cost, Dictionary<string, int> currencyAvailableToConsume, HeroLevelCostInfo costInfo)
        {
            costGroups.TryGetValue(cost.group, out List<Currency> costGroup);

            // A missing or empty group is logged and skipped, so it adds neither consumption nor a
            // shortage.
            if (costGroup == null || costGroup.Count == 0)
            {
                ChannelLogger.LogError(LoggingChannels.PERSISTENCE, $"Hero level configured with non-existent or empty cost group: {cost.group}");
                return;
            }

            int remainingCost = ConsumeCostGroup(currencyAvailableToConsume, costInfo.WillConsume, costGroup, cost.quantity);
            // Fully paid costs stop here; only groups left short get a Shortages entry and a
            // GroupCurrencies entry.
            if (remainingCost <= 0)
            {
                return;
            }

            UpdateShortages(cost, costInfo, remainingCost);

            // Guards the Add, which would throw if the same group name appears in two costs that
            // are both short.
            if (!costInfo.GroupCurrencies.ContainsKey(cost.group))
            {
                costInfo.GroupCurrencies.Add(cost.group, costGroup);
            }
        }

        /// <summary>
        /// Pays amount from the group's currencies in list order, taking each balance up to what
        /// remains, and returns the unpaid part. Example: amount 10 with balances 6 then 8 takes 6
        /// then 4 and returns 0; with balances 6 then 2 it returns 2.
        /// </summary>
        private int ConsumeCostGroup(
            Dictionary<string, int> currencyAvailableToConsume
            , IDictionary<Currency, int> willConsume
            , IEnumerable<Currency> costGroup
            , int amount)
        {
            var remainingCost = amount;
            foreach (var currency in costGroup)
            {
                var amountToConsume = GetAmountToConsume(currencyAvailableToConsume, currency, remainingCost);
                // A currency with no balance is passed over without adding an entry to
                // WillConsume.
                if (amountToConsume == 0)
                {
                    continue;
                }

                Consume(currencyAvailableToConsume, willConsume, currency, amountToConsume);

                remainingCost = remainingCost - amountToConsume;
                // Stopping here leaves later currencies in the group untouched for later costs.
                if (remainingCost == 0)
                {
                    break;
                }
            }

            return remainingCost;
        }

        /// <summary>
        /// Returns the smaller of the remaining cost and the balance, looked up by the currency's
        /// string name because the pool is keyed by strings.
        /// </summary>
        private static int GetAmountToConsume(Dictionary<string, int> currencyAvailableToConsume, Currency currency, int remainingCost)
        {
            var currencyString = currency.ToString();
            var currentBalance = CurrencyUtilities.GetCurrentCurrencyBalance(currencyString, currencyAvailableToConsume);
            return currentBalance > remainingCost ? remainingCost : currentBalance;
        }

        private static void Consume(Dictionary<string, int> currencyAvailableToConsume, IDictionary<Currency, int> willConsume, Currency currency, int amountToConsume)
        {
            // Adds to any earlier amount, since one currency can belong to several cost groups.
            willConsume.TryGetValue(currency, out var consumed);
            consumed += amountToConsume;
            willConsume[currency] = consumed;
            // Lowers the pooled balance by the same amount so later costs see only what is left.
            CurrencyUtilities.AddCurrencyToBalance(currencyAvailableToConsume, currency, -amountToConsume);
        }

        private static void UpdateShortages(GroupCost cost, HeroLevelCostInfo costInfo, int remainingCost)
        {
            // Shortages are summed per group name, so a group repeated in the cost list
            // accumulates its unpaid amounts.
            costInfo.Shortages.TryGetValue(cost.group, out var shortageAmount);
            shortageAmount += remainingCost;
            costInfo.Shortages[cost.group] = shortageAmount;
        }

        /// <summary>
        /// Mixes two sources: consumed counts come from the simulation, while available counts and
        /// gold come from the real inventory balances.
        /// </summary>
        private HeroLevelCostProgress CalculatelCostProgress(IList<GroupCost> costs, HeroLevelCostInfo costInfo, IDictionary<string, List<Currency>> costGroups)
        {
            var nonWildShardsToBeConsumed = GetNonWildShardsToBeConsumedForLevel(costInfo);
            var wildShardsToBeConsumed = GetWildShardsToBeConsumedForLevel(costInfo);
            var totalShardsAvailableForLevel = GetTotalShardsAvailableForLevel(costs, costGroups);
            var wildShardsInInventory = GetWildShardsAvailableFromInventoryIfLevelCouldConsume(costs, costGroups);
            // Wild shards are part of the available total when a referenced group holds them, so
            // subtracting them leaves the other shard balances. Example: a total of 14 with 5 wild
            // gives 9.
            var progress = new HeroLevelCostProgress
            {
                GoldInInventory = GetGoldInInventory(),
                TotalGoldRequiredForLevel = GetGoldRequiredForLevel(costs),
                NonWildShardsAvailableForLevel = totalShardsAvailableForLevel - wildShardsInInventory,
                WildShardsInInventory = wildShardsInInventory,
                TotalShardsAvailableForLevel = totalShardsAvailableForLevel,
                TotalShardsRequiredForLevel = GetTotalShardsRequiredForLevel(costs),
                NonWildShardsToBeConsumedForLevel = nonWildShardsToBeConsumed,
                WildShardsToBeConsumedForLevel = wildShardsToBeConsumed,
                TotalShardsToBeConsumedForLevel = nonWildShardsToBeConsumed + wildShardsToBeConsumed,
            };

            return progress;
        }

        private int GetGoldInInventory()
        {
            // Reads the real balance, not the simulated copy.
            return CurrencyUtilities.GetCurrentCurrencyBalance(Currency.gold, PlayerInventoryHolder.GetLocalPlayerInventory().Currencies);
        }

        /// <summary>
        /// Only the first cost with the gold group name is returned; 0 when none has it.
        /// </summary>
        private int GetGoldRequiredForLevel(IList<GroupCost> costs)
        {
            for (int i = 0; i < costs.Count; i++)
            {
                if (costs[i].group == GOLD_CURRENCY_GROUP)
                {
                    return costs[i].quantity;
                }
            }

            return 0;
        }

        private int GetTotalShardsRequiredForLevel(IEnumerable<GroupCost> costs)
        {
            var totalShardsRequiredForLevel = 0;
            foreach (var cost in costs)
            {
                // Every non-gold group quantity is summed, wild shard groups included.
                if (cost.group != GOLD_CURRENCY_GROUP)
                {
                    totalShardsRequiredForLevel += cost.quantity;
                }
            }

            return totalShardsRequiredForLevel;
        }

        private int GetNonWildShardsToBeConsumedForLevel(HeroLevelCostInfo costInfo)
        {
            var nonWildShardsToBeConsumed = 0;
            foreach (var consumed in costInfo.WillConsume)
            {
                // Excludes gold and wild shards; every other consumed currency counts.
                if (consumed.Key != Currency.gold && consumed.Key != Currency.WildShard)
                {
                    nonWildShardsToBeConsumed += consumed.Value;
                }
            }

            return nonWildShardsToBeConsumed;
        }

        /// <summary>
        /// Sums every consumed currency except gold, wild shards included.
        /// </summary>
        private int GetTotalShardsToBeConsumedForLevel(HeroLevelCostInfo costInfo)
        {
            var nonWildShardsToBeConsumed = 0;
            foreach (var consumed in costInfo.WillConsume)
            {
                if (consumed.Key != Currency.gold)
                {
                    nonWildShardsToBeConsumed += consumed.Value;
                }
            }

            return nonWildShardsToBeConsumed;
        }

        private int GetWildShardsToBeConsumedForLevel(HeroLevelCostInfo costInfo)
        {
            // Zero when no wild shard was consumed, since TryGetValue leaves the default.
            costInfo.WillConsume.TryGetValue(Currency.WildShard, out var wildShardsToBeConsumed);
            return wildShardsToBeConsumed;
        }

        private int GetTotalShardsAvailableForLevel(IEnumerable<GroupCost> costs, IDictionary<string, List<Currency>> groups)
        {
            // Each shard currency is counted once even when several groups contain it, because the
            // set drops duplicates.
            var shardCurrenciesForLevel = GetAllShardCurrenciesForLevel(costs, groups);
            var playerInventoryCurrencies = PlayerInventoryHolder.GetLocalPlayerInventory().Currencies;
            var totalShardsAvailable = 0;
            foreach (var currency in shardCurrenciesForLevel)
            {
                totalShardsAvailable += CurrencyUtilities.GetCurrentCurrencyBalance(currency, playerInventoryCurrencies);
            }
            return totalShardsAvailable;
        }

        private static IEnumerable<Currency> GetAllShardCurrenciesForLevel(IEnumerable<GroupCost> costs, IDictionary<string, List<Currency>> groups)
        {
            var currenciesInCostGroups = new HashSet<Currency>();
            foreach (var cost in costs)
            {
                // A cost naming a group missing from the configuration is skipped, as while consuming.
                if (!groups.TryGetValue(cost.group, out var costGroup))
                {
                    continue;
                }
                foreach (var currency in costGroup)
                {
                    if (currency != Currency.gold)
                    {
                        currenciesInCostGroups.Add(currency);
                    }
                }
            }

            return currenciesInCostGroups;
        }

        /// <summary>
        /// Returns the whole wild shard balance as soon as any referenced group contains wild
        /// shards, and 0 when none does; the amount required plays no part.
        /// </summary>
        private int GetWildShardsAvailableFromInventoryIfLevelCouldConsume(IEnumerable<GroupCost> costs, IDictionary<string, List<Currency>> groups)
        {
            foreach (var cost in costs)
            {
                if (!groups.TryGetValue(cost.group, out var costGroup))
                {
                    continue;
                }
                foreach (var currency in costGroup)
                {
                    if (currency == Currency.WildShard)
                    {
                        return CurrencyUtilities.GetCurrentCurrencyBalance(Currency.WildShard, PlayerInventoryHolder.GetLocalPlayerInventory().Currencies);
                    }
                }
            }

            return 0;
        }
    }
}
