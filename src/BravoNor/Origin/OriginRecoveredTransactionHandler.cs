/*
 * Recovers purchases that Origin has granted but the game has not yet fulfilled. Initialize
 * queries entitlements. On success it fetches the catalog and then, ignoring the catalog's result,
 * turns each qualifying entitlement into a receipt for UnfulfilledPurchaseTracker. Entitlements
 * that do not qualify are only logged. On a query error the error text is dispatched with a no-op
 * dismiss action.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine.Utilities;
using BravoNor.Purchasing;
using strange.extensions.signal.impl;
using BravoNor.Engine;
using ValidationAndParsing;

namespace BravoNor.Origin
{

    public class OriginRecoveredTransactionHandler
    {
        const float K_QUERY_DELAY = 10.0f;

        [Inject]
        public IOriginClient OriginClient { get; set; }

        [Inject]
        public OriginErrorSignal OriginErrorSignal { get; set; }

        [Inject]
        public IActionRouter MainThreadActionRouter { get; set; }

        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { get; set; }

        [Inject]
        public NimbleSynergyEnvironment NimbleSynergyEnvironment { get; set; }

        [Inject]
        public CatalogService CatalogService { get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { get; set; }

        public void Initialize()
        {
            OriginClient.QueryEntitlements(OnRecoveredEntitlements);
        }

        private void OnRecoveredEntitlements(List<OriginEntitlement> entitlements, string error)
        {
            if (string.IsNullOrEmpty(error))
            {
                // Neither success nor catalog is read; the fetch only orders the work, and the
                // entitlements are carried in by the closure.
                CatalogService.GetCatalog((success, catalog) => OnReceivedCatalog(entitlements));
            }
            else
            {
                OriginErrorSignal.Dispatch(error, () => { });
            }
        }


        void OnReceivedCatalog(List<OriginEntitlement> entitlements)
        {
            // A null list is possible on this path and simply ends recovery.
            if (entitlements == null)
            {
                return;
            }

            for (int i = 0; i < entitlements.Count; i++)
            {
                OriginEntitlement entitlement = entitlements[i];

                // A tag like "FULFILL_X" with UseCount 1 is recovered; the same tag with UseCount
                // 0, or any other tag, is only logged.
                if (entitlement.EntitlementTag.StartsWith("FULFILL") && entitlement.UseCount > 0)
                {
                    PurchaseReceipt purchaseReceipt = new PurchaseReceipt
                    {
                        AdditionalInfo = OriginClient.GetSerializedEntitlement(entitlement),
                        DeviceId = OriginClient.EaDeviceId,
                        SynergyId = OriginClient.SynergyId,
                        Platform = PurchasePlatform.Origin,
                        PlatformSku = entitlement.ItemId,
                        TransactionId = string.Format("{0}-{1}", entitlement.EntitlementId, entitlement.Version)
                    };

                    UnfulfilledPurchaseTracker.RegisterUnfulfilledPurchaseReceipt(purchaseReceipt);
                    ChannelLogger.LogDebug("ORIGIN", string.Format("Recovering purchase: {0} | {1} - {2}", entitlement.EntitlementId, entitlement.EntitlementTag, purchaseReceipt));
                } 
                else 
                {
                    ChannelLogger.LogDebug("ORIGIN", string.Format("Entitlement: {0} | {1}", entitlement.EntitlementId, entitlement.EntitlementTag));
                }
            }
        }
    }
}
