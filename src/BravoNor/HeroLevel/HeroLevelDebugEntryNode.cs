/*
 * Builds one debug-menu entry for a single hero, reading the hero's level from the local player
 * inventory on every call rather than caching it. The label shows the hero id and either a green
 * level or a red "unowned". The details list the next level's configured cost groups and their
 * currencies, then the calculator's verdict: ready, with what would be consumed, or not ready,
 * with shortages. A single "Level Up" child exists only while a next level is configured. Clicking
 * it recomputes the costs and dispatches a level-up request through the injected signal.
 */
using System.Collections.Generic;
using System.Text;
using BravoNor.Core.Data;
using BravoNor.Inventory;
using BravoNor.Utilities;

namespace BravoNor.HeroLevel
{
    /// <summary>
    /// Debug menu node that shows a hero's level and next-level costs and can dispatch a level-up.
    /// </summary>
    public class HeroLevelDebugEntryNode : DetailListDebugEntryNode
    {
        /// <summary>
        /// Key used to look up the level in the inventory; it is also the first line of the label.
        /// </summary>
        private readonly string HeroId;
        /// <summary>
        /// Its levels list is read by the current level: the entry at index n holds the costs to go
        /// from n to n+1, so an unowned hero at 0 uses levels[0].
        /// </summary>
        private readonly HeroConfig HeroConfig;
        private readonly PlayerInventoryHolder PlayerInventoryHolder;
        private readonly CurrenciesConfigurationDataService CurrenciesConfigurationDataService;
        private readonly HeroLevelCostsCalculator HeroLevelCostsCalculator;
        private readonly LevelUpHeroSignal LevelUpHeroSignal;

        public HeroLevelDebugEntryNode(PlayerInventoryHolder playerInventoryHolder, HeroLevelCostsCalculator heroLevelCostsCalculator, CurrenciesConfigurationDataService currenciesConfigurationDataService, LevelUpHeroSignal levelUpHeroSignal, string heroId, HeroConfig heroConfig)
        {
            PlayerInventoryHolder = playerInventoryHolder;
            HeroLevelCostsCalculator = heroLevelCostsCalculator;
            CurrenciesConfigurationDataService = currenciesConfigurationDataService;
            LevelUpHeroSignal = levelUpHeroSignal;
            HeroId = heroId;
            HeroConfig = heroConfig;
        }
        
        /// <summary>
        /// The list is rebuilt on every read, so the child appears or disappears as the inventory
        /// level changes, and a fresh node is created each time.
        /// </summary>
        public override List<DebugEntryNode> Children
        {
            get
            {
                var children = new List<DebugEntryNode>();
                var heroLevel = GetCurrentHeroLevel();
                // Leveling is offered only when the config has an entry at the current level
                // index.
                var nextHeroLevelData = GetHeroLevelData(heroLevel);
                if (nextHeroLevelData == null)
                {
                    return children;
                }

                // The level-up node is built only after the next-level check above, so its click
                // handler can expect level data to exist at that moment.
                var node = BuildLevelUpNode();
                children.Add(node);

                return children;
            }
        }

        private NotifierDebugEntryNode BuildLevelUpNode()
        {
            var node = new NotifierDebugEntryNode();
            // The listener reads the level again at click time instead of capturing the level seen
            // when the node was built.
            node.Clicked.AddListener(TriggerLevelUp);
            node.Name = "Level Up";
            node.Label = new LabelProvider(() => { return "Level Up"; });
            // Depth and Parent place the node one level under this entry in the menu tree.
            node.Depth = Depth + 1;
            node.Parent = this;
            return node;
        }
        
        public override string GetLabel()
        {
            int heroLevel = GetCurrentHeroLevel();
            // A level of 0 is shown as unowned.
            var hasHero = heroLevel > 0;
            var heroLevelHexColor = ColorUtils.ColorToHex(hasHero ? UguiDebugMenuStyle.ColorGreen : UguiDebugMenuStyle.ColorRed);
            var heroLevelString = hasHero ? $"Level: {heroLevel}" : "unowned";
            // Example: hero "h1" at level 3 gives "h1" on the first line and "[Level: 3]" wrapped
            // in a green color tag on the second.
            return $"{HeroId}\n[<color={heroLevelHexColor}>{heroLevelString}</color>]";
        }

        private int GetCurrentHeroLevel()
        {
            var inventoryHeroes = PlayerInventoryHolder.GetLocalPlayerInventory().Heroes;
            // The inventory is fetched fresh on each call, so the label, details and click always
            // agree with the current inventory.
            return PlayerInventoryUtility.GetHeroLevel(HeroId, inventoryHeroes);
        }

        private HeroLevelData GetHeroLevelData(int currentLevel)
        {
            // Uses Count rather than Count - 1, so it can allow one more level than
            // InventoryBasedHeroLevelCostsService does.
            if (HeroConfig == null || HeroConfig.levels == null || currentLevel + 1 > HeroConfig.levels.Count)
            {
                // Also null when the config or its levels list is missing. Example: with 3 levels,
                // level 2 passes (3 > 3 is false) and returns levels[2], while level 3 returns
                // null.
                return null;
            }

            // The entry at the current level's index is the next level's data, because the list is
            // counted from level 0.
            return HeroConfig.levels[currentLevel];
        }

        public override IList<string> GetDetails()
        {
            var details = new List<string>();
            var heroLevel = GetCurrentHeroLevel();
            // Same lookup as Children, so the details report no next level exactly when no Level
            // Up child is shown.
            var heroLevelData = GetHeroLevelData(heroLevel);
            if (heroLevelData == null)
            {
                details.Add("No next level for this hero.");
                return details;
            }

            AddHeroWithLevelsCostDetails(details, heroLevelData);
            return details;
        }

        private void AddHeroWithLevelsCostDetails(ICollection<string> details, HeroLevelData nextHeroLevelData)
        {
            AddCostConfigurationDetails(details, nextHeroLevelData);
            // The calculator works out, from the current inventory, what each cost would draw and
            // what each group is short of.
            var costInfo = HeroLevelCostsCalculator.CalculcateCostInfoForLevel(nextHeroLevelData.costs);
            // Any shortage means not ready, even when some currencies are partly available.
            if (costInfo.Shortages.Count > 0)
            {
                AddNotReadyDetails(details, costInfo);
            }
            else
            {
                AddReadyToConsumeDetails(details, costInfo);
            }
        }

        private void AddCostConfigurationDetails(ICollection<string> details, HeroLevelData nextHeroLevelData)
        {
            // A header line, then one line per configured cost, or a warning line when the level
            // has no costs.
            details.Add("Next level costs:");
            if (nextHeroLevelData.costs == null || nextHeroLevelData.costs.Count == 0)
            {
                details.Add("No costs for the level. Please fix this!");
                return;
            }

            foreach (var cost in nextHeroLevelData.costs)
            {
                // Each cost produces one line.
                AddCostGroupDetails(details, cost);
            }
        }

        private static void AddNotReadyDetails(ICollection<string> details, HeroLevelCostInfo costInfo)
        {
            details.Add("Not enough currency in inventory to level up");
            AddShortageDetails(details, costInfo);
            if (costInfo.WillConsume.Count > 0)
            {
                details.Add("Partial availability: ");
                AddWillConsumeDetails(details, costInfo);
            }
        }

        private static void AddReadyToConsumeDetails(ICollection<string> details, HeroLevelCostInfo costInfo)
        {
            details.Add("Has enough to level up");
            details.Add("Will consume: ");
            AddWillConsumeDetails(details, costInfo);
        }

        private void AddCostGroupDetails(ICollection<string> details, GroupCost cost)
        {
            // Example line: "10 from currency group: 'g' consisting of these currencies: 'a' 'b'
            // ".
            var sb = new StringBuilder(cost.quantity.ToString());
            sb.Append(" from currency group: '").Append(cost.group).Append("'");
            // Null when the group name is not in the currencies configuration; this is reported
            // the same way as a group with no currencies.
            var costGroupCurrencies = GetCurrenciesForCostGroup(cost.group);
            if (costGroupCurrencies != null && costGroupCurrencies.Count > 0)
            {
                AddCostGroupCurrenciesDetails(sb, costGroupCurrencies);
            }
            else
            {
                sb.Append(" which is ERRONEOUSLY configured without any currencies -- please fix this!");
            }

            details.Add(sb.ToString());
        }

        private static void AddCostGroupCurrenciesDetails(StringBuilder sb, IEnumerable<Currency> costGroupCurrencies)
        {
            sb.Append(" consisting of these currencies: ");
            foreach (var currency in costGroupCurrencies)
            {
                // Each currency is quoted with its enum name and followed by a space.
                sb.Append("'").Append(currency).Append("' ");
            }
        }

        private static void AddShortageDetails(ICollection<string> details, HeroLevelCostInfo costInfo)
        {
            var sb = new StringBuilder();
            sb.Append("Shortages: ");
            foreach (var shortage in costInfo.Shortages)
            {
                sb.Append("Currency group: '");
                sb.Append(shortage.Key);
                sb.Append("' amount: ");
                sb.Append(shortage.Value);
                details.Add(sb.ToString());
            }
        }

        private static void AddWillConsumeDetails(ICollection<string> details, HeroLevelCostInfo costInfo)
        {
            foreach (var consumed in costInfo.WillConsume)
            {
                // One line per currency, for example "gold: 50", using the total drawn across all
                // cost groups.
                details.Add($"{consumed.Key}: {consumed.Value}");
            }
        }

        private IList<Currency> GetCurrenciesForCostGroup(string group)
        {
            // TryGetValue leaves the result null for an unknown group; the caller checks for that.
            CurrenciesConfigurationDataService.GetCurrenciesConfiguration().groups.TryGetValue(group, out List<Currency> costGroupCurrencies);
            return costGroupCurrencies;
        }

        /// <summary>
        /// The expected costs are worked out again at click time, so they match the inventory as it
        /// is then.
        /// </summary>
        private void TriggerLevelUp()
        {
            // The level is read again here, so FromLevel matches the inventory at the moment of
            // the click.
            int currentLevel = GetCurrentHeroLevel();
            var toHeroLevelData = GetHeroLevelData(currentLevel);
            var costInfo = HeroLevelCostsCalculator.CalculcateCostInfoForLevel(toHeroLevelData.costs);
            // No completion callback is set on this request; ExpectedCosts is the per-currency
            // consumption the calculator simulated.
            var request = new LevelUpHeroRequest
            {
                HeroId = HeroId,
                ExpectedCosts = costInfo.WillConsume,
                FromLevel = currentLevel,
                ToLevel = currentLevel + 1,
            };
            // The request is handed to whatever the signal is bound to; nothing here waits for the
            // outcome.
            LevelUpHeroSignal.Dispatch(request);
        }
    }
}
