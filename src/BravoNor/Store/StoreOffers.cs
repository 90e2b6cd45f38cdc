/*
 * Holds the store's offers grouped by placement key and answers queries over all of them.
 * Enumeration, the promotion ordering and the banner expiration search all walk every placement
 * list in dictionary order. Offers are abstract StoreOffer records; the single-SKU and two-SKU
 * subclasses report which platform SKU ids they contain. An offer can carry its own Expiration and
 * a Promotion with a separate Expiration, and the two queries read different ones. The two
 * exception types let callers tell a general offers failure from missing platform store data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Store
{
	public class StoreOffers : IEnumerable<StoreOffer>
	{
		public const string PACKS_PLACEMENT = "packs";
		public const string GEMS_PLACEMENT = "gems";
		public const string FEATURED_PLACEMENT = "featured";

		/// <summary>
		/// Placement key to its offer list; callers fill this directly, and a null list value would
		/// make every enumerating method here throw.
		/// </summary>
		public IDictionary<string, IList<StoreOffer>> OffersByPlacement = new Dictionary<string, IList<StoreOffer>>();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// A missing placement yields an empty fixed-size array rather than null, so callers can
		/// iterate or call IndexOf without a check, but Add on that result throws
		/// NotSupportedException. A null placement makes the dictionary lookup throw.
		/// </summary>
		public IList<StoreOffer> GetOffersByPlacement(string placement)
		{
			IList<StoreOffer> offers;
			OffersByPlacement.TryGetValue(placement, out offers);
			return offers ?? new StoreOffer[0];
		}

		/// <summary>
		/// Returns each offer whose promotion is still running, earliest promotion expiration
		/// first. Offers with no promotion, or whose promotion expiration is at or before now, are
		/// dropped. Example: promotions ending in 2 hours and 30 minutes come back as the 30-minute
		/// one, then the 2-hour one. The result is the sorted list's live Values view.
		/// </summary>
		public IList<StoreOffer> GetOffersInPromotionExpirationOrder()
		{
			var now = DateTime.UtcNow;
			var promotionOfferMap = new SortedList<Promotion, StoreOffer>(new StoreOfferPromotionExpirationComparer());

			foreach (var placementOffers in OffersByPlacement)
			{
				foreach (var storeOffer in placementOffers.Value)
				{
					if (storeOffer.Promotion == null || DateTime.Compare(storeOffer.Promotion.Expiration, now) <= 0)
					{
						continue;
					}

					// SortedList.Add throws on a key the comparer calls equal, so when the same
					// Promotion instance is on two offers only the first offer found is kept.
					if (promotionOfferMap.ContainsKey(storeOffer.Promotion))
					{
						continue;
					}

					promotionOfferMap.Add(storeOffer.Promotion, storeOffer);
				}
			}

			return promotionOfferMap.Values;
		}

		/// <summary>
		/// Orders promotions by expiration, then ordinal Id, then hash code, so two distinct
		/// promotions with the same expiration and Id still get different keys and both are kept.
		/// </summary>
		class StoreOfferPromotionExpirationComparer : IComparer<Promotion>
		{
			public int Compare(Promotion x, Promotion y)
			{
				int expirationResult = DateTime.Compare(x.Expiration, y.Expiration);
				if (expirationResult != 0)
				{
					return expirationResult;
				}

				int idResult = string.Compare(x.Id, y.Id, StringComparison.Ordinal);
				if (idResult != 0)
				{
					return idResult;
				}

				return x.GetHashCode() - y.GetHashCode();
			}
		}

		/// <summary>
		/// Finds the earliest future Expiration among offers whose angled banner shows an
		/// expiration, using the offer's own Expiration rather than its promotion's. Returns null
		/// when no offer qualifies. Example: qualifying offers expiring in 3 hours and 1 hour give
		/// the 1-hour time, and an offer already past is skipped.
		/// </summary>
		public DateTime? GetSoonestExpirationWithBanner()
		{
			DateTime currentDateTime = DateTime.UtcNow;
			DateTime? soonestExpiration = default(DateTime?);

			foreach (var offerList in OffersByPlacement)
			{
				var offers = offerList.Value;

				foreach (var offer in offers)
				{
					if (!offer.AngledBannerIsExpiration)
					{
						continue;
					}

					if (!offer.Expiration.HasValue)
					{
						continue;
					}

					if (DateTime.Compare(offer.Expiration.Value, currentDateTime) <= 0)
					{
						continue;
					}

					// On a tie with the current soonest time the earlier-found value is kept,
					// which is the same instant.
					if (soonestExpiration.HasValue)
					{
						if (offer.Expiration.Value.CompareTo(soonestExpiration) >= 0)
						{
							continue;
						}
					}

					soonestExpiration = offer.Expiration.Value;
				}
			}

			return soonestExpiration;
		}

		/// <summary>
		/// Yields offers placement by placement, so an offer listed under two placements is yielded
		/// twice.
		/// </summary>
		public IEnumerator<StoreOffer> GetEnumerator()
		{
			foreach (var item in OffersByPlacement)
			{
				foreach (var offer in item.Value)
				{
					yield return offer;
				}
			}
		}
	}

	/// <summary>
	/// Display and targeting data common to every offer type; subclasses decide which SKU ids the
	/// offer contains.
	/// </summary>
	public abstract class StoreOffer
	{
		public string Type;
		public string ImageName;
		public string Heading;
		public Color? HeadingColor;
		public Color? BackgroundColor;
		public string Name;
		public string Description;

		public bool ShowAngledBanner;
		public string AngledBannerText;
		public bool AngledBannerIsExpiration;

		public DateTime? Expiration;

		public string SpecialOfferText;
		public string SmallAdornmentText;

		public bool IsTutorial;

		public Promotion Promotion;
		public string HeroRequired;
		public string BadgeKey;
		public string FulfillmentType;

		public abstract List<string> GetAllPlatformSkuIdsInOffer();

		protected StoreOffer()
		{
		}

		public override string ToString()
		{
			return string.Format
			(
				"Type: {0}, ImageName: {1}, " +
				"Heading: {2}, HeadingColor: {3}, " +
				"BackgroundColor: {4}, Name: {5}, " +
				"Description: {6}, ShowAngledBanner: {7}, " +
				"AngledBannerText: {8}, AngledBannerIsExpiration: {9}, " +
				"Expiration: {10}, SpecialOfferText: {11}, " +
				"SmallAdornmentText: {12}, IsTutorial: {13}, " +
				"Promotion: {14}, HeroRequired: {15}, BadgeKey: {16}, " +
				"FulfillmentType: {17}",
				Type, ImageName, Heading, HeadingColor, BackgroundColor,
				Name, Description, ShowAngledBanner, AngledBannerText,
				AngledBannerIsExpiration, Expiration, SpecialOfferText,
				SmallAdornmentText, IsTutorial, Promotion, HeroRequired,
				BadgeKey, FulfillmentType
			);
		}
	}

	public class Promotion
	{
		public string Id;
		public string LocalNoteConfigKey;
		public string LocalNoteLocKey;
		public DateTime Expiration;
		public bool HasStarted;

		public override string ToString()
		{
			return string.Format(
				"Id: {0}, LocalNoteConfigKey: {1}, LocalNoteLocKey: {2}, Expiration: {3}, HasStarted: {4}",
				Id, LocalNoteConfigKey, LocalNoteLocKey, Expiration, HasStarted
			);
		}
	}

	/// <summary>
	/// Offer backed by one SKU; Price and SkuCurrency are kept as strings for display.
	/// </summary>
	public class SingleSkuStoreOfferData : StoreOffer
	{
		public string Price;
		public string SkuId;
		public string SkuCurrency;
		public DateTime? CoolOffExpiration;

		public override List<string> GetAllPlatformSkuIdsInOffer()
		{
			return new List<string> { SkuId };
		}

		public override string ToString()
		{
			return string.Format
			(
				"{0}, Price: {1}, SkuId: {2}, SkuCurrency: {3}, CoolOffExpiration: {4}",
				base.ToString(), Price, SkuId, SkuCurrency, CoolOffExpiration
			);
		}
	}

	/// <summary>
	/// Offer with a second SKU alongside the inherited first; the SKU list puts SkuId first, then
	/// Sku2Id.
	/// </summary>
	public class PackStoreComboOfferData : SingleSkuStoreOfferData
	{
		public string Sku2Id;
		public string Sku2Price;
		public string Sku2Name;
		public string Sku2Currency;

		public override List<string> GetAllPlatformSkuIdsInOffer()
		{
			return new List<string>()
			{
				SkuId,
				Sku2Id
			};
		}

		public override string ToString()
		{
			return string.Format(
				"{0}, Sku2Id: {1}, Sku2Price: {2}, Sku2Name: {3}, Sku2Currency: {4}",
				base.ToString(), Sku2Id, Sku2Price, Sku2Name, Sku2Currency
			);
		}
	}

	public class StoreOffersServiceException : Exception
	{
		public StoreOffersServiceException(string message) : base(message)
		{
		}
	}

	public class NoPlatformStoreDataException : StoreOffersServiceException
	{
		public NoPlatformStoreDataException(string message) : base(message)
		{
		}
	}
}
