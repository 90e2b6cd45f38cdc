/*
 * Sends one gem currency event for each PvP reward set that grants gems, rank-up first and then
 * tier-up, with balances starting from the local inventory. The earned balance returned by the
 * first call feeds the second, so the second event's balances already include the first reward.
 * Purchased gems pass through unchanged.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Inventory;

namespace BravoNor.Progression
{
    public class PvpRewardsMetricsSender
    {
        [Inject]
        public PVP.PvpRewardsService PvpRewardsService { private get; set; }

        [Inject]
        public SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public virtual void SendMetrics()
        {
            var localPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            var earnedGemsBalance = localPlayerInventory.GemsEarned;
            var purchasedGemsBalance = localPlayerInventory.GemsPurchased;

            // Example: earned 100, purchased 50, rank-up 20 gems and tier-up 10 give a first event
            // with Amount 20, total 170 and grind 120, then a second with Amount 10, total 180 and
            // grind 130.
            earnedGemsBalance = SendMetricsForRewardsWithGems(PvpRewardsService.RankUpRewards, CopernicusGameCurrencySource.PvpRankUp, earnedGemsBalance, purchasedGemsBalance);
            SendMetricsForRewardsWithGems(PvpRewardsService.TierUpRewards, CopernicusGameCurrencySource.PvpTierUp, earnedGemsBalance, purchasedGemsBalance);
        }

        private int SendMetricsForRewardsWithGems(GameOver.Rewards rewards, CopernicusGameCurrencySource source, int earnedGemsBalance, int purchasedGemsBalance)
        {
            // Null or zero-gem rewards send nothing and hand back the balance unchanged, so the
            // next call still starts from the right figure.
            if (rewards == null || rewards.Gems == 0)
                return earnedGemsBalance;

            var newEarnedGemsBalance = rewards.Gems + earnedGemsBalance;
            var gemsEvent = new CopernicusGameCurrencyEvent
            {
                Amount = rewards.Gems,
                CurrentBalanceAfterEvent = newEarnedGemsBalance + purchasedGemsBalance,
                Source = source,
                TotalGrindGemsBalanceAfterEvent = newEarnedGemsBalance,
                TotalPurchasedGemsBalanceAfterEvent = purchasedGemsBalance,
                Type = CopernicusGameCurrencyType.Gem,
                SubType = string.Empty
            };

            SendCopernicusGameCurrencyEventSignal.Dispatch(gemsEvent);
            return newEarnedGemsBalance;
        }
    }
}
