/*
 * Connects the purchase-points view to the purchase flow. When the view is enabled it fills in the
 * price for the view's SKU, and a tap turns the view's event id and SKU into a purchase request
 * dispatched to the purchase-or-gem-store signal.
 */
using BravoNor.Store;
using BravoNor.Common;
using BravoNor.Purchasing;
using strange.extensions.mediation.impl;
using BravoNor.Engine;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventPurchasePointsMediator : Mediator
    {
        [Inject]
        public ScheduledEventPurchasePointsView View { private get; set; }
        
        [Inject]
        public NonCashCurrencyStringFormatter NonCashCurrencyStringFormatter { private get; set; }
        
        [Inject]
        public HandlePurchaseOrPopGemStoreSignal HandlePurchaseOrPopGemStoreSignal { private get; set; }
        
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void OnRegister()
        {
            View.PurchaseEventsPointsSignal.AddListener(HandlePurchaseButtonPressed);
        }

        public override void OnRemove()
        {
            View.PurchaseEventsPointsSignal.RemoveListener(HandlePurchaseButtonPressed);
        }

        /// <summary>
        /// When the view, its cost text or its SKU is missing, the object deactivates itself
        /// instead of showing a price. Unity calls this each time the object is enabled.
        /// </summary>
        private void OnEnable()
        {
            if (View == null || View.CostSettableText == null || View.Sku == null)
            {
                gameObject.SetActive(false);
                return;
            }

            UpdateCostText();
        }

        private void UpdateCostText()
        {
            View.CostSettableText.SetText(NonCashCurrencyStringFormatter.PriceForSku(View.Sku));
        }

        /// <summary>
        /// The event id goes in as a string, and the request is logged at debug level before
        /// dispatch.
        /// </summary>
        private void HandlePurchaseButtonPressed()
        {
            var purchaseRequest = new PurchaseRequest
            {
                EventId = View.EventId.ToString(),
                PlatformSkuId = View.Sku.Id,
            };
            ChannelLogger.LogDebug("SCHEDULED_EVENTS", $"HandlePurchaseButtonPressed for {purchaseRequest}");
            HandlePurchaseOrPopGemStoreSignal.Dispatch(purchaseRequest);
        }
    }
}
