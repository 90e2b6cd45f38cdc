/*
 * Reports gems received from ad rewards as gem currency events. ReportEvent reads the local
 * inventory's earned, purchased and total gem counts once, then walks the rewards in order. Each
 * reward with gems adds them to the inventory's GemsEarned and to running totals passed by ref. A
 * gem event is then dispatched with the balances after that reward. Purchased gems never change
 * here, so they are passed by value.
 */
using System.Collections.Generic;
using BravoNor.GameOver;
using BravoNor.Inventory;

namespace BravoNor.CopernicusEvents
{
    public class Ea2GameCurrencyEventReporter : IEa2GameCurrencyEventReporter
    {
        [Inject]
        public SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }
        [Inject]
        public Supersonic.ISupersonicClient SupersonicClient { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public void ReportEvent(IEnumerable<Rewards> receivedAdRewards)
        {
            var playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            int currentGrindGems = playerInventory.GemsEarned;
            int currentPurchasedGems = playerInventory.GemsPurchased;
            int currentTotalGems = playerInventory.GetTotalGems();
            foreach(var reward in receivedAdRewards)
            {
                // The running totals make each event show the balance after its own reward.
                // Starting from 10 earned and 15 total, rewards of 5 and 3 report 15/20 and then
                // 18/23.
                SendGameCurrencyEvent(reward, ref currentGrindGems, currentPurchasedGems, ref currentTotalGems);
            }
        }

        private void SendGameCurrencyEvent(Rewards reward, ref int currentGrindGems, int currentPurchasedGems, ref int currentTotalGems)
        {
            // Rewards with zero or negative gems update nothing and produce no event.
            if (reward.Gems > 0)
            {
                var playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
                // The inventory itself is updated here as well as the local totals, so the
                // reported balances and the stored count move together.
                playerInventory.GemsEarned += reward.Gems;

                currentGrindGems += reward.Gems;
                currentTotalGems += reward.Gems;

                SendGemsGameCurrencyEvent(reward, currentGrindGems, currentPurchasedGems, currentTotalGems);
            }
        }

        private void SendGemsGameCurrencyEvent(Rewards reward, int grindGemsAfterEvent, int purchasedGemsAfterEvent, int totalGemsAfterEvent)
        {
            // SubType is the ad client's last rewarded placement name, read at the moment each
            // event is built.
            var currencyEvent = new CopernicusGameCurrencyEvent
            {
                Source = CopernicusGameCurrencySource.Ea2,
                Type = CopernicusGameCurrencyType.Gem,
                Amount = reward.Gems,
                SubType = SupersonicClient.GetLastRewardedPlacementName(),
                TotalGrindGemsBalanceAfterEvent = grindGemsAfterEvent,
                TotalPurchasedGemsBalanceAfterEvent = purchasedGemsAfterEvent,
                CurrentBalanceAfterEvent = totalGemsAfterEvent,
            };

            SendCopernicusGameCurrencyEventSignal.Dispatch(currencyEvent);
        }
    }
}
