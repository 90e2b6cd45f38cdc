/*
 * Drives the cheat outcome selector. It locks the buttons, fetches the catalog to learn whether
 * the configured SKU is priced in gems, and then enables the matching outcomes. Choosing an
 * outcome stores it in the cheat context, closes this screen and starts the cheat purchase.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using ValidationAndParsing;

namespace BravoNor.Purchasing {
    using Catalog = ValidationAndParsing.Catalog;
    public class CheatPurchaseFlowSelectorViewMediator : Mediator {
        [Inject]
        public CheatPurchaseFlowSelectorView View { private get; set; }
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public InitiateCheatPurchaseSignal InitiateCheatPurchaseSignal { private get; set; }
        [Inject]
        public CatalogService CatalogService { private get; set; }

        public override void OnRegister() {
            base.OnRegister();
            
            View.SetAllButtonStates(false);
            View.SkuLabel.text = "<getting sku info>";
            View.OnResultSelectedSignal.AddListener(HandleResultSelected);
            // The buttons stay disabled and the label keeps its placeholder until the catalog
            // callback succeeds.
            CatalogService.GetCatalog(HandleCatalogRequest);
        }

        private void HandleCatalogRequest(bool success, Catalog catalog) {
            // On a catalog failure or an unknown SKU only a log line is written, leaving every
            // button disabled.
            if (!success) {
                UnityEngine.Debug.Log("Could not get catalog");
                return;
            }

            string sku = CheatPurchaseFlowContext.GetSku();
            Sku skuObject = catalog.GetSkuFromPlatformIdentifier(sku);
            if (skuObject == null) {
                UnityEngine.Debug.Log("Could not get sku from platformIdentifier: " + sku);
                return;
            }
            // Only the exact lowercase currency string gems counts as a gem purchase; any other
            // currency gets the cash button set.
            bool isGemsCurrency = skuObject.Currency == "gems";

            View.SetButtonStatesForPurchaseType(isGemsCurrency);
            View.SkuLabel.text = CheatPurchaseFlowContext.GetSku();
        }

        public override void OnRemove() {
            base.OnRemove();
            View.OnResultSelectedSignal.RemoveListener(HandleResultSelected);
        }

        private void HandleResultSelected(CheatPurchaseFlowResult result) {
            // The outcome is stored with a one-second service delay before the screen is popped
            // and the purchase signal is sent, so the purchase reads the new setting.
            CheatPurchaseFlowContext.ConfigureFlow(result, 1f);
            ScreenLoader.PopScreen();
            InitiateCheatPurchaseSignal.Dispatch();
        }
    }
}
