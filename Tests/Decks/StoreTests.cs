using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Purchasing;
using BravoNor.Store;
using BravoNor.Tests.Common;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // A store purchase, through the program's context: TryPurchaseSignal runs the real
    // purchase flow on the shipped store catalog; a gem purchase is paid on the game's server and the
    // balance falls, a cash purchase goes to the billing stand-in, which does not take payment;
    // the store's gem check offers the shortfall instead of buying.
    [Collection("EngineLoop")]
    public class StoreTests : IDisposable
    {
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();

        public void Dispose()
        {
            Server.Dispose();
            AppClient.DeleteFolder(Folder);
        }

        // The store's gem check sets the cost it expects from the catalog's price before the
        // purchase (its overlay screen is a prefab, not shipped).
        internal static PurchaseRequest Buy(AppClient client, string sku, int? expectedCost)
        {
            var request = new PurchaseRequest { PlatformSkuId = sku, ExpectedCost = expectedCost };
            PurchaseRequest completed = null;
            Action<PurchaseRequest> listener = done => completed = done;
            client.Get<PurchaseRequestCompletedSignal>().AddListener(listener);
            client.Get<TryPurchaseSignal>().Dispatch(request);
            client.RunUntil(() => completed != null);
            client.Get<PurchaseRequestCompletedSignal>().RemoveListener(listener);
            return completed;
        }

        [Fact]
        public void GemsPayForAPackOnTheServerAndCashIsNotTaken()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                client.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory().GemsEarned += 130;
                client.SyncInventory();

                PurchaseRequest gems = Buy(client, "StarterPack_gems", 100);
                client.SyncInventory();
                Assert.Equal(PurchaseRequestResult.Success, gems.Results.PurchaseRequestResult);
                Assert.Equal(30, client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetTotalGems());

                PurchaseRequest cash = Buy(client, "Gems_500_cash", null);
                client.SyncInventory();
                Assert.Equal(PurchaseRequestResult.PlatformPurchaseErrorNotCharged, cash.Results.PurchaseRequestResult);
                Assert.Equal(30, client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetTotalGems());
            }
        }

        [Fact]
        public void WithTooFewGemsTheStoreOffersTheShortfallInsteadOfBuying()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                client.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory().GemsEarned += 30;
                client.SyncInventory();
                client.ShowLandingScreen();
                int? shortfall = null;
                client.Get<ShowGemStoreSignal>().AddListener((gems, request) => shortfall = gems);

                client.Get<HandlePurchaseOrPopGemStoreSignal>().Dispatch(new PurchaseRequest { PlatformSkuId = "StarterPack_gems" });
                client.RunUntil(() => shortfall.HasValue);
                client.SyncInventory();

                Assert.Equal(70, shortfall);
                Assert.Equal(30, client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetTotalGems());
            }
        }

        // The store lists the offer the ad server puts up for the persistent store's placement (the
        // store's offers throttle is on in the shipped remote settings), and the offer, tapped,
        // goes through the store's own purchase path: paid in gems, its pack lands unopened.
        [Fact]
        public void TheStoreListsTheOfferedPackAndSellsIt()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                client.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory().GemsEarned += 100;
                client.SyncInventory();
                client.ShowLandingScreen();
                LanroNix.DraperClient.DraperBase.OfferPlacement("persistentStore", "{\"packs\":[{\"type\":\"sku\",\"skuId\":\"StarterPack_gems\",\"descriptionKey\":\"STARTER_PACK_DESCRIPTION\"}]}");
                StoreOffers listed = null;
                client.Get<OnOffersLoadedSignal>().AddListener(offers => listed = offers);

                client.Get<ShowStoreSignal>().Dispatch(StoreTab.Packs);
                client.RunUntil(() => listed != null && ScreenOpened.View<PersistentStoreView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "PersistentStore") != null);
                Assert.NotNull(ScreenOpened.View<PersistentStoreView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "PersistentStore"));
                var offer = (SingleSkuStoreOfferData)Assert.Single(listed.OffersByPlacement[StoreOffers.PACKS_PLACEMENT]);
                // The offer's more-info tap opens the pack's preview over the store, showing the
                // pack's cards; its close slides it out and the store is back.
                using (var faults = new LoggedExceptions())
                {
                    UnityEngine.Object.FindObjectOfType<SingleSkuStoreOfferView>().MoreInfoButtonTapped();
                    Func<PackPreviewScreen> preview = () => ScreenOpened.View<PackPreviewScreen>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "PackPreviewScreen");
                    client.RunUntil(() => preview() != null && preview().GetComponentInChildren<PackPreviewPanelView>().GetCardGroupViews(CardLocation.Unowned).Sum(group => group.GetCardCount()) > 0);
                    Assert.NotNull(preview());
                    preview().Dismiss();
                    client.RunUntil(() => ScreenOpened.View<PersistentStoreView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "PersistentStore") != null);
                    Assert.NotNull(ScreenOpened.View<PersistentStoreView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "PersistentStore"));
                    Assert.Empty(faults.All);
                }
                bool bought = false;
                // As the store view sends a tapped offer.
                client.Get<HandlePurchaseOrPopGemStoreSignal>().Dispatch(new PurchaseRequest { PlatformSkuId = offer.SkuId, PurchaseRequestCompleteCallback = () => bought = true });
                client.RunUntil(() => bought);
                client.SyncInventory();

                Assert.Equal("StarterPack_gems", offer.SkuId);
                Assert.Equal("Two common cards and an uncommon", offer.Description);
                Assert.Equal(0, client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetTotalGems());
                Assert.Single(client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().UnopenedBoosterPacks);
            }
        }

        // The store's offers are invalidated (a purchase changes what the player may buy) while the
        // running load's offers are still being priced: that load's offers are dropped, and the
        // store's next request gets the offers loaded after the invalidation.
        [Fact]
        public void OffersInvalidatedWhileTheyArePricedAreNotKept()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                var generator = new HeldGenerator();
                var loadedSignal = new OnOffersLoadedSignal();
                var loaded = new List<string>();
                loadedSignal.AddListener(offers => loaded.Add(offers.GetOffersByPlacement(StoreOffers.GEMS_PLACEMENT)[0].Description));
                client.Get<StoreOffersHolder>().Invalidate();
                var service = new UnityStoreOffersService
                {
                    OnOffersLoadedSignal = loadedSignal,
                    OnOffersNotAvailableSignal = new OnOffersNotAvailableSignal(),
                    TargetedOffersService = new NoTargetedOffers(),
                    Logger = client.Get<BravoNor.Engine.ChannelLogger>(),
                    StoreOffersHolder = client.Get<StoreOffersHolder>(),
                    StoreOfferGenerator = generator
                };

                service.LoadPersistentStoreOffersAsync();
                service.Invalidate();
                service.LoadPersistentStoreOffersAsync();
                generator.Pending[0]("500");
                Assert.Equal(2, generator.Pending.Count);
                generator.Pending[1]("1200");

                Assert.Equal(new[] { "1200" }, loaded);
                Assert.Equal("1200", client.Get<StoreOffersHolder>().GetStoreOffers().GetOffersByPlacement(StoreOffers.GEMS_PLACEMENT)[0].Description);
            }
        }

        private sealed class NoTargetedOffers : TargetedOffersService
        {
            public void GetOffers(Action<bool, IDictionary<string, IList<Offer>>> onCompletion)
            {
                onCompletion(true, new Dictionary<string, IList<Offer>>());
            }
        }

        // Prices the offers when the test says the catalog has answered; as the real generator, it
        // never calls back once its own tracker is cancelled.
        private sealed class HeldGenerator : StoreOfferGenerator
        {
            public readonly List<Action<string>> Pending = new List<Action<string>>();

            public override SimpleCancelTracker GenerateFromTargetedOffers(IDictionary<string, IList<Offer>> targetedOffers, Action<bool, Dictionary<string, IList<StoreOffer>>> done)
            {
                var tracker = new SimpleCancelTracker();
                Pending.Add(gems =>
                {
                    if (tracker.IsCanceled) return;
                    var offer = new SingleSkuStoreOfferData { SkuId = "Gems_" + gems, Description = gems, FulfillmentType = "gems" };
                    done(true, new Dictionary<string, IList<StoreOffer>> { { StoreOffers.GEMS_PLACEMENT, new List<StoreOffer> { offer } } });
                });
                return tracker;
            }
        }
    }
}
