using BravoNor.LocalDataStore;
using BravoNor.Purchasing;
using strange.extensions.command.impl;

namespace BravoNor.ScheduledEvents
{
    /// <summary>
    /// Tops off boosts once if a purchase newer than the stored count exists, then stops further
    /// checks for good.
    /// </summary>
    public class CheckForScheduledEventBoostTopOffFulfillmentCommand : Command
    {
        [Inject]
        public PurchaseInfoProvider PurchaseInfoProvider { private get; set; }
        [Inject]
        public ScheduledEventBoostProvider ScheduledEventBoostProvider { private get; set; }
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public override void Execute()
        {
            var localData = LocalDataProvider.GetLocalData();
            var purchaseCount = PurchaseInfoProvider.PurchaseCountForProduct("eventBoostTopoff");

            // Check if there is a new purchase and top off if there is:
            if (localData.EventBoostsTopOffPurchaseCheck < purchaseCount)
            {
                ScheduledEventBoostProvider.TopOff();
            }
            
            // No more checks will be done on future app versions after this has been run:
            if (localData.EventBoostsTopOffPurchaseCheck == int.MaxValue)
            {
                return;
            }

            // Stored whether or not a top-off happened, so this runs at most once for each local
            // data store.
            localData.EventBoostsTopOffPurchaseCheck = int.MaxValue;

            LocalDataProvider.PersistLocalData();
        }
    }
}
