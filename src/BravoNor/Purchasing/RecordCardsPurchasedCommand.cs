/*
 * Sends one card currency event per card in a successful purchase request. It does nothing unless
 * Results exist, report Success, and Cards is non-null.
 */
using strange.extensions.command.impl;

using BravoNor.CopernicusEvents;
using BravoNor.Inventory;

namespace BravoNor.Purchasing
{
    public class RecordCardsPurchasedCommand : Command
    {
        [Inject]
        public PurchaseRequest PurchaseRequest { private get; set; }

        [Inject]
        public SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public override void Execute()
        {
            if (PurchaseRequest.Results == null
                || PurchaseRequest.Results.PurchaseRequestResult != Purchasing.PurchaseRequestResult.Success
                || PurchaseRequest.Cards == null)
            {
                return;
            }

            var cards = PlayerInventoryHolder.GetLocalPlayerInventory().Cards;

            foreach (var card in PurchaseRequest.Cards)
            {
                // The reported balance is the card's count in the local inventory plus the
                // purchased quantity: holding 3 and buying 2 reports 5.
                var finalCount = PlayerInventoryUtility.GetCardInventoryCount(card.Key, cards) + card.Value;
                SendCopernicusGameCurrencyEventSignal.Dispatch(new CopernicusGameCurrencyEvent
                {
                    Type = CopernicusGameCurrencyType.Card,
                    SubType = card.Key.ToString(),
                    Amount = card.Value,
                    CurrentBalanceAfterEvent = finalCount,
                    Source = CopernicusGameCurrencySource.Purchase
                });
            }
        }
    }
}
