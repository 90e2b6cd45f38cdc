/*
 * Gives the base purchase request handler the real-flow SKU validation and platform purchase
 * services, chosen by the Real injection name, while fulfillment comes from the default unnamed
 * binding. Each override returns its injected instance unchanged, so the base class's request flow
 * runs against the real services.
 */
using BravoNor.Store;

namespace BravoNor.Purchasing
{
    public class RealPurchaseFlowRequestHandlerService : BasePurchaseRequestHandlerService
    {
        [Inject(StoreBinder.PurchaseFlow.Real)]
        public SkuValidationService SkuValidationService { private get; set; }

        [Inject(StoreBinder.PurchaseFlow.Real)]
        public PlatformPurchaseService PlatformPurchaseService { private get; set; }
        
        [Inject]
        public PurchaseFulfillmentService PurchaseFulfillmentService { private get; set; }

        protected override SkuValidationService GetSkuValidationService()
        {
            return SkuValidationService;
        }

        protected override PlatformPurchaseService GetPlatformPurchaseService()
        {
            return PlatformPurchaseService;
        }

        protected override PurchaseFulfillmentService GetPurchaseFulfillmentService()
        {
            return PurchaseFulfillmentService;
        }
    }
}
