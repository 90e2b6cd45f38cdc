/*
 * Decides whether the store tutorials should run for the local player and finds the offer and SKU
 * they feature. A tutorial is shown only when its user tag is unset, the player has made no
 * purchases, and the player's gems cover the cost of the tutorial SKU. The tutorial offer is the
 * first offer flagged IsTutorial in the loaded store offers, and its SKU is looked up in the
 * catalog. IsTutorialOpen is plain state that the tutorial mediator sets on register and clears on
 * remove.
 */
using System.Collections.Generic;
using ValidationAndParsing;
using BravoNor.Catalog;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Purchasing;

namespace BravoNor.Store
{
    public class StoreTutorialModel
    {
        [Inject]
        public UserService UserService
        {
            private get;
            set;
        }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder
        {
            private get;
            set;
        }

        [Inject]
        public StoreOffersHolder StoreOffersHolder
        {
            private get;
            set;
        }

        [Inject]
        public CatalogHolder CatalogHolder
        {
            private get;
            set;
        }

        [Inject]
        public PurchaseInfoProvider PurchaseInfoProvider
        {
            private get;
            set;
        }

        /// <summary>
        /// Set true by the tutorial mediator while its view is registered.
        /// </summary>
        public bool IsTutorialOpen { get; set; }

        public virtual bool ShouldShowLandingScreenStoreTutorial()
        {
            return ShouldShowTutorial(UserTag.StoreLandingScreenTutorialShown);
        }
        public virtual bool ShouldShowStoreTutorial()
        {
            return ShouldShowTutorial(UserTag.StoreTutorialShown);
        }

        public virtual bool NeedsToSeeStoreTutorial()
        {
            return NeedsToSeeTutorial(UserTag.StoreTutorialShown);
        }

        /// <summary>
        /// Example: tag value 0, no purchases, 120 gems and a tutorial SKU costing 100 gives true;
        /// the same player with 80 gems gives false.
        /// </summary>
        public bool ShouldShowTutorial(UserTag tutorialTag)
        {
            bool richEnough = false;

            if (!NeedsToSeeTutorial(tutorialTag))
            {
                return false;
            }

            richEnough = PlayerHasEnoughCurrency();

            return richEnough;
        }

        /// <summary>
        /// Any positive tag value means the tutorial was already seen, and any past purchase skips
        /// it too.
        /// </summary>
        private bool NeedsToSeeTutorial(UserTag tutorialFlag)
        {
            if (UserService.GetTagValue(tutorialFlag) > 0)
            {
                return false;
            }

            if (PurchaseInfoProvider.GetTotalPurchasesCount() > 0)
            {
                return false;
            }

            return true;
        }

        private bool PlayerHasEnoughCurrency()
        {
            var tutorialSku = GetTutorialSku();
            if (tutorialSku == null)
            {
                return false;
            }

            return PlayerCanBuySku(tutorialSku);
        }

        /// <summary>
        /// Without a local inventory the player is treated as unable to buy. The cost check is
        /// inclusive, so a cost equal to the gem total passes.
        /// </summary>
        private bool PlayerCanBuySku(Sku sku)
        {
            if (PlayerInventoryHolder.HasLocalPlayerInventory())
            {
                var playerInv = PlayerInventoryHolder.GetLocalPlayerInventory();
                int gems = playerInv.GetTotalGems();

                return sku.Cost <= gems;
            }

            return false;
        }

        /// <summary>
        /// Null when there is no tutorial offer, no catalog, an unknown offer type or a SKU the
        /// catalog cannot resolve.
        /// </summary>
        public Sku GetTutorialSku()
        {
            StoreOffer offer = GetTutorialOffer();
            if (offer == null)
            {
                return null;
            }

            Sku sku = GetSkuFromOffer(offer);
            return sku;
        }

        private Sku GetSkuFromOffer(StoreOffer offer)
        {
            ValidationAndParsing.Catalog catalog = CatalogHolder.GetCatalog();
            if (catalog == null)
            {
                return null;
            }

            // The combo check must come first because PackStoreComboOfferData is also a
            // SingleSkuStoreOfferData; reversed, only the first SKU would ever be used.
            PackStoreComboOfferData packCombo = offer as PackStoreComboOfferData;
            if(packCombo != null)
            {
                return GetSkuFromComboOffer(packCombo, catalog);
            }

            SingleSkuStoreOfferData single = offer as SingleSkuStoreOfferData;
            if(single != null)
            {
                return catalog.GetSku(single.SkuId);
            }

            return null;
        }

        /// <summary>
        /// Picks the cheaper of the two SKUs so the affordability check uses the lowest price.
        /// Example: costs 150 and 90 give the 90 SKU; on equal costs the first SKU wins. Either SKU
        /// missing from the catalog gives null.
        /// </summary>
        private static Sku GetSkuFromComboOffer(PackStoreComboOfferData packCombo, ValidationAndParsing.Catalog catalog)
        {
            Sku sku1 = catalog.GetSku(packCombo.SkuId);
            if (sku1 == null)
            {
                return null;
            }

            Sku sku2 = catalog.GetSku(packCombo.Sku2Id);
            if (sku2 == null)
            {
                return null;
            }

            return sku1.Cost > sku2.Cost ? sku2 : sku1;
        }

        /// <summary>
        /// Returns the first IsTutorial offer in dictionary placement order, or null when offers
        /// are not loaded or none is flagged.
        /// </summary>
        public StoreOffer GetTutorialOffer()
        {
            StoreOffers storeOffers = StoreOffersHolder.GetStoreOffers();
            if (storeOffers != null)
            {
                foreach (IList<StoreOffer> offers in storeOffers.OffersByPlacement.Values)
                {
                    foreach(StoreOffer offer in offers)
                    {
                        if (offer.IsTutorial)
                        {
                            return offer;
                        }
                    }
                }
            }

            return null;
        }
    }


}
