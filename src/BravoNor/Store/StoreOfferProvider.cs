/*
 * Turns targeted offer definitions into StoreOffer objects ready for display. Each offer is
 * dispatched on its type (a single SKU, a choice between two SKUs, or a first-eligible group) and
 * filled with its platform SKU id, price and currency from the catalog and the platform store
 * data. Shared presentation fields and promotion state are then copied over, and the result is
 * filtered by expiry, purchase limits and hero ownership. Bad data raises
 * StoreOffersServiceException or NoPlatformStoreDataException, which the main loop catches, so a
 * faulty offer is logged and dropped without affecting the rest. A promotion's first computed
 * expiration is saved through UserService so later rebuilds reuse it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Networking;
using BravoNor.Purchasing;
using ValidationAndParsing;

namespace BravoNor.Store
{
	using Catalog = ValidationAndParsing.Catalog;
	public class StoreOfferProvider
	{
		[Inject]
		public ChannelLogger Logger { private get; set; }

		[Inject]
		public PurchasingPlatformProvider PurchasingPlatformProvider { private get; set; }

		[Inject]
		public PurchaseInfoProvider PurchaseInfoProvider { private get; set; }

		[Inject]
		public UserService UserService { private get; set; }

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		[Inject]
		public DateTimeFactory DateTimeFactory { private get; set; }

		[Inject]
		public NonCashCurrencyStringFormatter NonCashCurrencyStringFormatter { private get; set; }

		[Inject]
		public NimbleNetwork NimbleNetwork { private get;  set; }

		/// <summary>
		/// The result keeps the input order and contains only offers that were built and are
		/// eligible. A first-eligible group with no eligible child yields null and is dropped.
		/// </summary>
		public virtual IList<StoreOffer> StoreOffersFromTargetedOffers(
			IEnumerable<Offer> targetedOffers,
			Catalog catalog,
			IDictionary<string, StoreData> storeDataDictionary
		)
		{
			var storeOffers = new List<StoreOffer>();

			foreach (var targetedOffer in targetedOffers)
			{
				try
				{
					var storeOffer = StoreOfferForTargetedOffer(targetedOffer, catalog, storeDataDictionary);
					// Building happens before the eligibility check, so catalog or price errors
					// are logged even for offers that would have been filtered out anyway.
					if (storeOffer != null && IsEligibleOffer(storeOffer, catalog))
					{
						// The promotion expiration is persisted only for offers that are actually
						// returned.
						RecordPromotionExpiration(storeOffer);

						storeOffers.Add(storeOffer);
					}
				}
				catch (NoPlatformStoreDataException e)
				{
					// Missing platform data is expected while offline, so it is logged as an error
					// only when the network reports a good status.
					if (NimbleNetwork.IsNetworkStatusOk ())
					{
						Logger.LogError ("MTX", e.ToString ());
					}
					else
					{
						Logger.LogWarning ("MTX", e.ToString ());
					}
				}
				catch (StoreOffersServiceException e)
				{
					Logger.LogError ("MTX", e.ToString ());
				}
			}

			return storeOffers;
		}
			
		/// <summary>
		/// All three conditions must hold, and they are evaluated left to right with
		/// short-circuiting.
		/// </summary>
		private bool IsEligibleOffer(StoreOffer storeOffer, Catalog catalog)
		{
			return (!IsOfferExpired (storeOffer) && AllowedToPurchaseMore (storeOffer, catalog) && HasRequiredHero (storeOffer));
		}

		/// <summary>
		/// The offer is expired only when now is strictly after its own Expiration or its
		/// promotion's expiration. For an expiration of 12:00, a check at exactly 12:00 still
		/// passes and a check at 12:01 fails. A null offer counts as not expired.
		/// </summary>
		private bool IsOfferExpired(StoreOffer storeOffer)
		{
			if (storeOffer == null)
			{
				return false;
			}

			var utcNow = DateTimeFactory.UtcNow();
			if (storeOffer.Expiration.HasValue && utcNow.CompareTo(storeOffer.Expiration.Value) > 0)
			{
				return true;
			}

			if (storeOffer.Promotion != null)
			{
				return utcNow.CompareTo(storeOffer.Promotion.Expiration) > 0;
			}

			return false;
		}

		/// <summary>
		/// Every platform SKU in the offer must still be purchasable. An offer that lists no
		/// platform SKUs passes.
		/// </summary>
		private bool AllowedToPurchaseMore(StoreOffer storeOffer, Catalog catalog)
		{
			var platformSkusInOffer = storeOffer.GetAllPlatformSkuIdsInOffer();
			foreach (var platformSkuId in platformSkusInOffer)
			{
				if (!AllowedToPurchaseSkusProduct (platformSkuId, catalog))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// A negative maximum means unlimited. Otherwise the purchase count must stay below the
		/// maximum: with a maximum of 1, a count of 0 allows the purchase and a count of 1 blocks
		/// it, and a maximum of 0 always blocks it. A platform id that is not in the catalog is
		/// treated as not purchasable.
		/// </summary>
		private bool AllowedToPurchaseSkusProduct (string platformSkuId, Catalog catalog)
		{
			Sku sku = catalog.GetSkuFromPlatformIdentifier (platformSkuId);
			if (sku == null)
			{
				return false;
			}

			return (sku.MaxAllowedPurchaseQuantity < 0 || (PurchaseInfoProvider.PurchaseCountForProduct (sku.ProductId) < sku.MaxAllowedPurchaseQuantity));
		}

		/// <summary>
		/// An unknown offer type throws. Inside a first-eligible group that exception escapes the
		/// whole group, not just the child.
		/// </summary>
		private StoreOffer StoreOfferForTargetedOffer(Offer targetedOffer, Catalog catalog, IDictionary<string, StoreData> storeDataDictionary)
		{
			var skuOffer = targetedOffer as SkuOffer;
			if (skuOffer != null)
			{
				return StoreOfferForSkuOffer(skuOffer, catalog, storeDataDictionary);
			}
			
			var choiceOffer = targetedOffer as ChoiceOffer;
			if (choiceOffer != null)
			{
				return StoreOfferForChoiceOffer(choiceOffer, catalog, storeDataDictionary);
			}

			var firstEligibleOffer = targetedOffer as FirstEligibleOffer;
			if (firstEligibleOffer != null)
			{
				return StoreOfferForFirstEligibleOffer(firstEligibleOffer, catalog, storeDataDictionary);
			}

			throw new StoreOffersServiceException("Unhandled targeted offer type: " + targetedOffer.GetType());
		}

		/// <summary>
		/// True only when the SKU exists in the catalog and its currency is "cash"; an unknown SKU
		/// gives false.
		/// </summary>
		public bool SkuRequiresCashPurchasing(string skuId, Catalog catalog)
		{			
			var sku = catalog.GetSku(skuId);
			return sku != null && sku.Currency == "cash";
		}

		/// <summary>
		/// Each helper looks the SKU up in the catalog again and throws StoreOffersServiceException
		/// if it is missing.
		/// </summary>
		private StoreOffer StoreOfferForSkuOffer(SkuOffer skuOffer, Catalog catalog, IDictionary<string, StoreData> storeDataDictionary)
		{
			var storeOffer = new SingleSkuStoreOfferData
			{
				Type                 = "sku",
				SkuId                = PlatformIdentifierForSku (skuOffer.SkuId, catalog),
				CoolOffExpiration	 = GetCoolOffExpiration (skuOffer, catalog),
				Description          = DescriptionForSku (skuOffer, catalog),
				Price                = PriceForSku(skuOffer.SkuId, catalog, storeDataDictionary),
				SkuCurrency          = CurrencyForSku(skuOffer.SkuId, catalog),
				FulfillmentType      = GetFirstFulFillmentType(skuOffer.SkuId, catalog)
			};

			PopulateCommonStoreOfferProperties(storeOffer, skuOffer);
			return storeOffer;
		}

		private DateTime? GetCoolOffExpiration (SkuOffer skuOffer, Catalog catalog)
		{
			var sku = catalog.GetSku (skuOffer.SkuId);
			var product = catalog.GetProductById (sku.ProductId);

			return CoolOffExpirationForProduct (product);
		}

		/// <summary>
		/// Adds the product's cool-off to its last purchase time. A purchase at 10:00 with a
		/// 24-hour cool-off gives 10:00 the next day. The result is null when the product has no
		/// cool-off or has never been purchased.
		/// </summary>
		private DateTime? CoolOffExpirationForProduct (Product product)
		{
			var coolOff = product.CoolOff;

			if (!coolOff.HasValue) 
			{
				return null;
			}

			var lastPurchaseTime = PurchaseInfoProvider.LastPurchaseDateForProduct (product.Id);

			if (!lastPurchaseTime.HasValue) 
			{
				return null;
			}

			return lastPurchaseTime.Value + coolOff.Value;
		}

		/// <summary>
		/// Only the first fulfillment item's type is used. A SKU with no items is treated as bad
		/// catalog data and throws.
		/// </summary>
		private string GetFirstFulFillmentType (string primarySku, Catalog catalog)
		{
			var sku = catalog.GetSku (primarySku);

			if (sku == null)
			{
				throw new StoreOffersServiceException (string.Format("Could not find sku in catalog: {0}", primarySku));
			}
			if (sku.FulfillmentItems.Count < 1)
			{
				throw new StoreOffersServiceException (string.Format("No fulfillment items for sku in catalog: {0}", primarySku));
			}

			return sku.FulfillmentItems [0].FulfillmentType;
		}

		private string DescriptionForSku (SkuOffer skuOffer, Catalog catalog)
		{
			var sku = catalog.GetSku(skuOffer.SkuId);

			if (sku == null)
			{
				throw new StoreOffersServiceException("No sku for in catalog for: " + skuOffer.SkuId);
			}

			var fulfillments = sku.FulfillmentItems;
			if (fulfillments.Count < 1)
			{
				throw new StoreOffersServiceException (string.Format("No fulfillment items for sku in catalog: {0}", skuOffer.SkuId));
			}

			// For gem SKUs the description is the first item's quantity, so a 500-gem pack shows
			// "500". Other SKUs use the offer's own text.
			return fulfillments[0].FulfillmentType == "gems" ? fulfillments[0].Quantity.ToString() : skuOffer.Description;
		}

		private string PriceForSku(string skuId, Catalog catalog, IDictionary<string, StoreData> storeDataDictionary)
		{
			var sku = catalog.GetSku(skuId);

			if (sku == null)
			{
				throw new StoreOffersServiceException("No sku in catalog for: " + skuId);
			}

			// Cash prices come from the platform store as an already formatted string, and gem
			// prices are formatted locally. Any other currency throws.
			switch (sku.Currency)
			{
			case "cash":
				return CashPriceForSku(sku, storeDataDictionary);
			case "gems":
				return NonCashCurrencyStringFormatter.PriceForSku(sku);
			default:
				throw new StoreOffersServiceException("Invalid currency type: " + sku.Currency);
			}
		}

		/// <summary>
		/// A null dictionary throws NoPlatformStoreDataException, which the main loop logs
		/// according to network status. A missing platform id or a missing store entry throws
		/// StoreOffersServiceException instead.
		/// </summary>
		private string CashPriceForSku(Sku sku, IDictionary<string, StoreData> storeDataDictionary)
		{
			if (storeDataDictionary == null)
			{
				throw new NoPlatformStoreDataException("No platformDataDictionary to get cash prices from");
			}

			string platformIdentifier;
			sku.PlatformIdentifiers.TryGetValue(PurchasingPlatformProvider.GetPurchasingPlatform(), out platformIdentifier);
			if (platformIdentifier == null)
			{
				throw new StoreOffersServiceException("No platformIdentifier for sku: "+sku.Id+" in platform: "+ PurchasingPlatformProvider.GetPurchasingPlatform());
			}

			StoreData storeData;
			storeDataDictionary.TryGetValue (platformIdentifier, out storeData);

			if (storeData == null)
			{
				throw new StoreOffersServiceException("No platform storeData for platformIdentifier: " + platformIdentifier);
			}

			return storeData.PriceWithCurrencyAndFormat;
		}

		private string PlatformIdentifierForSku(string skuId, Catalog catalog)
		{
			var sku = catalog.GetSku(skuId);

			if (sku == null)
			{
				throw new StoreOffersServiceException("Sku not in catalog: " + skuId);
			}

			return sku.GetSkuIdForPlatform(PurchasingPlatformProvider.GetPurchasingPlatform());		
		}

		/// <summary>
		/// A choice offer reads SkuIds[0] and SkuIds[1]. Each side gets its own platform id, price
		/// and currency, and the fulfillment type is always "pack".
		/// </summary>
		private StoreOffer StoreOfferForChoiceOffer(ChoiceOffer choiceOffer, Catalog catalog, IDictionary<string, StoreData> storeDataDictionary)
		{
			var storeOffer = new PackStoreComboOfferData
			{
				Type                 = "choice",
				SkuId                = PlatformIdentifierForSku (choiceOffer.SkuIds[0], catalog),
				Sku2Id               = PlatformIdentifierForSku (choiceOffer.SkuIds[1], catalog),
				Price                = PriceForSku (choiceOffer.SkuIds[0], catalog, storeDataDictionary),
				SkuCurrency			 = CurrencyForSku(choiceOffer.SkuIds[0], catalog),
				Sku2Price            = PriceForSku (choiceOffer.SkuIds[1], catalog, storeDataDictionary),
				Sku2Currency         = CurrencyForSku(choiceOffer.SkuIds[1], catalog),
				Description          = choiceOffer.Description,
				Name                 = NameForSku (choiceOffer, 0),
				Sku2Name             = NameForSku (choiceOffer, 1),
				FulfillmentType      = "pack"
			};

			PopulateCommonStoreOfferProperties(storeOffer, choiceOffer);
			return storeOffer;
		}

		private string CurrencyForSku(string skuId, Catalog catalog)
		{
			var sku = catalog.GetSku(skuId);

			if (sku == null)
			{
				throw new StoreOffersServiceException("No sku in catalog for: " + skuId);
			}

			return sku.Currency;
		}

		/// <summary>
		/// Names are optional. A missing list, or a list too short for the index, gives null; with
		/// a single name, index 1 returns null.
		/// </summary>
		private string NameForSku (ChoiceOffer choiceOffer, int skuIndex)
		{
			if (choiceOffer.SkuNames == null)
			{
				return null;
			}

			return choiceOffer.SkuNames.Count <= skuIndex ? null : choiceOffer.SkuNames[skuIndex];
		}

		/// <summary>
		/// Children are tried in order, and the first one that is both built and eligible wins. If
		/// a child throws, the rest of the group is not tried.
		/// </summary>
		private StoreOffer StoreOfferForFirstEligibleOffer(FirstEligibleOffer firstEligibleOffer, Catalog catalog, IDictionary<string, StoreData> storeDataDictionary)
		{
			foreach (var targetedOffer in firstEligibleOffer.Offers)
			{
				var storeOffer = StoreOfferForTargetedOffer(targetedOffer, catalog, storeDataDictionary);

				if (storeOffer != null && IsEligibleOffer(storeOffer, catalog))
				{
					return storeOffer;
				}
			}

			return null;
		}

		/// <summary>
		/// The offer's Expiration is replaced by the promotion's. The first time a promotion is
		/// returned, its computed expiration is saved and the user data is written, then the
		/// promotion is marked started so this happens only once.
		/// </summary>
		private void RecordPromotionExpiration(StoreOffer storeOffer)
		{
			if (storeOffer.Promotion == null) { return; }

			storeOffer.Expiration = storeOffer.Promotion.Expiration;

			if (storeOffer.Promotion.HasStarted) { return; }

			UserService.SetPromoExpiration(storeOffer.Promotion.Id, storeOffer.Promotion.Expiration);
			UserService.Save();
			storeOffer.Promotion.HasStarted = true;
		}

		/// <summary>
		/// These are the fields shared by all offer types. The promotion built here may later
		/// override Expiration in RecordPromotionExpiration.
		/// </summary>
		private void PopulateCommonStoreOfferProperties(StoreOffer storeOffer, Offer targetedOffer)
		{
			storeOffer.Heading              = targetedOffer.Heading;
			storeOffer.HeadingColor         = targetedOffer.HeadingColor;
			storeOffer.BackgroundColor      = targetedOffer.BackgroundColor;
			storeOffer.ImageName            = targetedOffer.Image;
			storeOffer.SpecialOfferText     = targetedOffer.SpecialOfferText;
			storeOffer.Expiration           = targetedOffer.Expiration;
			storeOffer.IsTutorial           = targetedOffer.IsTutorial;
			storeOffer.HeroRequired         = targetedOffer.HeroRequired;

			PopulateImageAdornmentProperties(storeOffer, targetedOffer);
			storeOffer.Promotion            = StoreOfferPromotionFromOfferPromo(targetedOffer);
			storeOffer.BadgeKey             = targetedOffer.BadgeKey;
		}

		/// <summary>
		/// A saved expiration is reused and marks the promotion as started. Otherwise the
		/// expiration is now plus the promo's duration: with a 2-hour duration and no saved value,
		/// a build at 09:00 gives 11:00. Once that value is saved, a rebuild at 10:00 still gives
		/// 11:00.
		/// </summary>
		private Promotion StoreOfferPromotionFromOfferPromo(Offer targetedOffer)
		{
			if (targetedOffer.Promo == null)
			{
				return null;
			}
				
			var savedExpiration = UserService.GetPromoExpiration(targetedOffer.Promo.Id);
			var expiration = savedExpiration ?? DateTimeFactory.UtcNow().Add(targetedOffer.Promo.Duration);
			return new Promotion
			{
				Expiration          = expiration,
				Id                  = targetedOffer.Promo.Id,
				HasStarted          = savedExpiration.HasValue,
				LocalNoteConfigKey  = targetedOffer.Promo.LocalNoteId,
                LocalNoteLocKey     = targetedOffer.Promo.LocalNoteLocKey
			};
		}

		private void PopulateImageAdornmentProperties(StoreOffer storeOffer, Offer targetedOffer)
		{
			if (targetedOffer.ImageAdornments == null)
			{
				return;
			}

			// An unknown adornment type throws and drops the whole offer. When there are several
			// "smallImage" entries, the last one's text wins.
			foreach (var imageAdornment in targetedOffer.ImageAdornments)
			{
				switch (imageAdornment.Type)
				{
				case "angledBanner":
					AddAngledBannerImageAdornment (imageAdornment, storeOffer, targetedOffer);
					break;
				case "smallImage":
					storeOffer.SmallAdornmentText = imageAdornment.Text;
					break;
				default:
					throw new StoreOffersServiceException("Unhandled image adornment type: " + imageAdornment.Type);
				}
			}
		}

		/// <summary>
		/// A null or empty HeroRequired means the offer has no hero requirement.
		/// </summary>
		private bool HasRequiredHero(StoreOffer storeOffer)
		{
			return string.IsNullOrEmpty(storeOffer.HeroRequired) || HasHero(storeOffer.HeroRequired);
		}

		private bool HasHero(string heroId)
		{
			return PlayerInventoryUtility.HasHero(heroId, PlayerInventoryHolder.GetLocalPlayerInventory().Heroes);
		}

		/// <summary>
		/// The banner shows expiry when the offer has an expiration or a promo. Only without either
		/// does it show the adornment's own text.
		/// </summary>
		private void AddAngledBannerImageAdornment(ImageAdornment imageAdornment, StoreOffer storeOffer, Offer targetedOffer)
		{
			storeOffer.ShowAngledBanner = true;

			if (targetedOffer.Expiration.HasValue || targetedOffer.Promo != null)
			{
				storeOffer.AngledBannerIsExpiration = true;
			}
			else
			{
				storeOffer.AngledBannerText = imageAdornment.Text;
			}
		}
	}
}
