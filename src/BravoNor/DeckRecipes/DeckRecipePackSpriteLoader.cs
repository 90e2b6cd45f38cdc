using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Application;
using BravoNor.Store;
using ValidationAndParsing;
using UnityEngine;
using strange.extensions.signal.impl;

namespace BravoNor.DeckRecipes
{
    using Catalog = ValidationAndParsing.Catalog;
    // An alternative to MiniStoreService that loads a Sprite from a DeckRecipe's offer.  This
    // assumes the DeckRecipe offer will contain a pack, and will attempt to load its art from
    // whatever first offer is available.
    // 
    // Instantiating multiple of these classes is possible and they are not thread safe, however each
    // must be setup with their own MiniStoreService and CatalogService in order for them to be
    // run in parrallel.
    public class DeckRecipePackSpriteLoader
    {
        /// <summary>
        /// Held for the loader's lifetime; all four are set once in the constructor and never
        /// replaced.
        /// </summary>
        private readonly MiniStoreService                       MiniStoreService;
        private readonly ValidationAndParsing.CatalogService    CatalogService;
        private readonly ResourceLoader                         ResourceLoader;
        private readonly PackDataModel                          PackDataModel;

        // These are used to load the data from the MiniStoreService and CatalogService
        private Signal<bool, IList<StoreOffer>>   PackOfferLoadingSignal;
        private Signal<bool, Catalog>             CatalogLoadingSignal;

        // This will fire off after all data is loaded to load the Sprite
        private Joiner                            PackSpriteLoadingJoiner;

        // THis is passed to the callback with the Sprite once the art has been loaded
        private Action<bool, Sprite>              OnComplete;

        // This is the result of the MiniStoreService and CatalogService - they are intermediatery
        // states and will not be used after the data is all loaded.
        private IList<StoreOffer>                 LoadedOffers;
        private Catalog                           LoadedCatalog;

        public DeckRecipePackSpriteLoader(
            MiniStoreService miniStoreService,
            ValidationAndParsing.CatalogService catalogService,
            ResourceLoader resourceLoader,
            PackDataModel packDataModel)
        {
            MiniStoreService = miniStoreService;
            CatalogService   = catalogService;
            ResourceLoader   = resourceLoader;
            PackDataModel    = packDataModel;
        }

        /// <summary>
        /// Call once per instance. OnComplete runs once with (true, sprite) when a pack image
        /// loads, and with (false, null) when a load fails or no pack image can be found.
        /// </summary>
        public void Start(List<string> offerIds, Action<bool, Sprite> onComplete)
        {
            OnComplete = onComplete;
            // The joiner waits for two completions, offers and catalog, in either order, before
            // pack ids are resolved. Both are needed because offer SKUs resolve to packs only
            // through the catalog.
            PackSpriteLoadingJoiner = new Joiner(2, HandleGatheredEverythingForPackSprite);
            StartPackOfferLoad(offerIds);
            StartCatalogLoad();
        }

        /// <summary>
        /// Only detaches listeners. A service callback already running still finishes, but a later
        /// dispatch no longer reaches this loader.
        /// </summary>
        public void Cancel()
        {
            ClearCatalogLoadSignal();
            ClearMiniStoreOfferLoadSignal();
        }
        void StartPackOfferLoad(List<string> offerIds)
        {
            PackOfferLoadingSignal = new Signal<bool, IList<StoreOffer>>();
            PackOfferLoadingSignal.AddListener(HandlePackOfferLoadComplete);

            // The signal's Dispatch is passed as the callback, so Cancel can cut the link by
            // removing the listener without touching the service.
            MiniStoreService.GenerateStoreOffersFromScriptableOfferIds(offerIds, PackOfferLoadingSignal.Dispatch);
        }

        void StartCatalogLoad()
        {
            CatalogLoadingSignal = new Signal<bool, Catalog>();
            CatalogLoadingSignal.AddListener(HandleCatalogLoadComplete);
            CatalogService.GetCatalog(CatalogLoadingSignal.Dispatch);
        }

        void HandleCatalogLoadComplete(bool success, Catalog catalog)
        {
            // A failure here cancels both loads, so the joiner never reaches its count and the
            // success path cannot run as well.
            if(!success)
            {
                Fail();
                return;
            }

            LoadedCatalog = catalog;
            
            PackSpriteLoadingJoiner.OnCompletion();
        }

        void HandlePackOfferLoadComplete(bool success, IList<StoreOffer> offers)
        {
            if(!success)
            {
                Fail();
                return;
            }

            LoadedOffers = offers;

            PackSpriteLoadingJoiner.OnCompletion();
        }

        /// <summary>
        /// Runs only after both loads have succeeded, so LoadedOffers and LoadedCatalog are both
        /// set here.
        /// </summary>
        void HandleGatheredEverythingForPackSprite()
        {
            // Pack ids keep their offer and SKU order, so the first offer with loadable art wins.
            // Duplicates are kept and simply retried.
            List<string> gatheredPackIds = new List<string>();
            GetAllPackIdsFromLoadedOffers(gatheredPackIds);
            Sprite packSprite = GetFirstAvailablePackSprite(gatheredPackIds);
            OnComplete(packSprite != null, packSprite);
        }
        private void GetAllPackIdsFromLoadedOffers(List<string> gatheredPackIds)
        {
            foreach(StoreOffer offer in LoadedOffers)
            {
                List<string> allPlatformIds = offer.GetAllPlatformSkuIdsInOffer();
                foreach(string platformId in allPlatformIds)
                {
                    Sku sku = LoadedCatalog.GetSkuFromPlatformIdentifier(platformId);
                    // Only fulfillment items of type "pack" count; other reward types in the same
                    // SKU are ignored.
                    foreach(FulfillmentItem fulfillmentItem in sku.FulfillmentItems)
                    {
                        if(fulfillmentItem.FulfillmentType == "pack")
                        {
                            gatheredPackIds.Add(fulfillmentItem.PackId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Falls through to the next pack when a resource is missing. Null means no listed pack had
        /// art under Store/PackArt2D.
        /// </summary>
        private Sprite GetFirstAvailablePackSprite(IEnumerable<string> gatheredPackIds)
        {
            foreach(string packId in gatheredPackIds)
            {
                string artAsset             = PackDataModel.GetArtAsset(packId);
                string packArtFilePath      = string.Format("Store/PackArt2D/{0}", artAsset);
                Sprite itemSprite           = ResourceLoader.LoadResource<Sprite>(packArtFilePath);
                if(itemSprite != null)
                {
                    return itemSprite;
                }
            }

            return null;
        }

        void ClearCatalogLoadSignal()
        {
            if(CatalogLoadingSignal != null)
            {
                CatalogLoadingSignal.RemoveListener(HandleCatalogLoadComplete);
                CatalogLoadingSignal = null;
            }
        }

        void ClearMiniStoreOfferLoadSignal()
        {
            if(PackOfferLoadingSignal != null)
            {
                PackOfferLoadingSignal.RemoveListener(HandlePackOfferLoadComplete);
                PackOfferLoadingSignal = null;
            }
        }

        /// <summary>
        /// Cancel runs before the callback, so a late answer from the other service cannot reach
        /// the joiner after failure has been reported.
        /// </summary>
        void Fail()
        {
            Cancel();
            OnComplete(false, null);
        }
    }
}
