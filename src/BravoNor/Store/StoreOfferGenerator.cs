/*
 * Builds store offers asynchronously from targeted offers grouped by key. It first fetches the
 * catalog, then collects the platform identifiers of every cash SKU the offers reference, and asks
 * the platform store for their data. The catalog and the store data are then handed to
 * StoreOfferProvider once per group. The result arrives through one callback with a success flag,
 * and every failure path reports (false, null). The returned SimpleCancelTracker is checked when
 * each callback arrives, so a canceled request never reaches the completion callback.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Purchasing;
using ValidationAndParsing;
using BravoNor.Store;

namespace BravoNor.Store
{
	using Catalog = ValidationAndParsing.Catalog;
	public class StoreOfferGenerator
	{
		[Inject]
		public CatalogService CatalogService { private get; set; }

		[Inject]
		public PlatformStoreService PlatformStoreService { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		[Inject]
		public PurchasingPlatformProvider PurchasingPlatformProvider { private get; set; }

		[Inject]
		public StoreOfferProvider StoreOfferProvider { private get; set; }

		/// <summary>
		/// The callback is not called at all if the tracker is canceled before the catalog or store
		/// data arrives. On success it gets one list per input key, which may be empty when no
		/// offer in that group survives building and filtering.
		/// </summary>
		public virtual SimpleCancelTracker GenerateFromTargetedOffers(IDictionary<string, IList<Offer>> targetedOffers, System.Action<bool, Dictionary<string, IList<StoreOffer>>> onCompletionBoolIsSuccess)
		{
			var cancelTracker = new SimpleCancelTracker();
			CatalogService.GetCatalog((catalogSuccess, catalog) =>
			{
				try
				{
					if (cancelTracker.IsCanceled) return;
					if (!catalogSuccess)
					{
						Logger.LogWarning ("MTX", "[StoreOfferGenerator] GetCatalog failed");
						onCompletionBoolIsSuccess(false, null);
						return;
					}

					// A group with no cash SKUs can skip the platform call entirely. A cash SKU
					// with no identifier for the current platform also contributes nothing here,
					// and that offer then fails on its own inside StoreOfferProvider.
					ICollection<string> allPlatformIdentifiersForOffers = GetAllPlatformIdentifiersForOffers (targetedOffers, catalog);

					if (allPlatformIdentifiersForOffers.Count == 0)
					{
						//store has no cash offers, so no platform store data is needed
						DoStoreOffersFromTargetedOffers(targetedOffers, onCompletionBoolIsSuccess, catalog, new Dictionary<string, StoreData>());
						return;
					}

					PlatformStoreService.StoreDataForSkus(allPlatformIdentifiersForOffers, (platformSuccess, storeDataDictionary) =>
					{
						// A failed platform lookup is only logged. Offers are still built with
						// whatever dictionary came back, and StoreOfferProvider handles missing or
						// null store data per offer, so gem offers can still appear.
						if (!platformSuccess) Logger.LogWarning ("MTX", "[StoreOfferGenerator] PlatformStoreService.StoreDataForSkus call failed!");
						if (cancelTracker.IsCanceled) return;
						DoStoreOffersFromTargetedOffers(targetedOffers, onCompletionBoolIsSuccess, catalog, storeDataDictionary);
						 
					});
				}
				catch (System.Exception e)
				{
					// This catches exceptions raised synchronously in the catalog callback, such
					// as a ChoiceOffer with fewer than two SkuIds. Work done inside the platform
					// callback is guarded by DoStoreOffersFromTargetedOffers' own try.
					Logger.LogError ("MTX", string.Format ("[StoreOfferGenerator caught: {0}", e));
					onCompletionBoolIsSuccess (false, null);
				}
			});

			return cancelTracker;
		}
			
		/// <summary>
		/// A HashSet collapses duplicates, so two offers selling the same cash SKU request its
		/// platform data only once.
		/// </summary>
		private ICollection<string> GetAllPlatformIdentifiersForOffers(IEnumerable<KeyValuePair<string, IList<Offer>>> targetedOffers, Catalog catalog)
		{
			var platformIdentifiersForOffers = new HashSet<string> ();
			foreach (var targetedOffer in targetedOffers)
			{
				AddPlatformIdentifiersForOffers (targetedOffer.Value, catalog, platformIdentifiersForOffers);
			}
			return platformIdentifiersForOffers;
		}

		private void AddPlatformIdentifiersForOffers(IEnumerable<Offer> offers, Catalog catalog, ICollection<string> platformIdentifiers)
		{
			foreach (var offer in offers)
			{
				AddPlatformIdentifiersForOffer(offer, platformIdentifiers, catalog);
			}
		}

		/// <summary>
		/// Each type test runs independently. Choice offers contribute only their first two SkuIds,
		/// while first-eligible offers recurse into every child, so nested groups are covered at
		/// any depth.
		/// </summary>
		private void AddPlatformIdentifiersForOffer(Offer offer, ICollection<string> platformIdentifiers, Catalog catalog)
		{
			SkuOffer skuOffer = offer as SkuOffer;
			if (skuOffer != null)
			{
				TryAddPlatformIdFromSkuId (skuOffer.SkuId, platformIdentifiers, catalog);
			}

			ChoiceOffer choiceOffer = offer as ChoiceOffer;
			if (choiceOffer != null)
			{
				TryAddPlatformIdFromSkuId (choiceOffer.SkuIds[0], platformIdentifiers, catalog);
				TryAddPlatformIdFromSkuId (choiceOffer.SkuIds[1], platformIdentifiers, catalog);
			}

			FirstEligibleOffer firstEligibleOffer = offer as FirstEligibleOffer;
			if (firstEligibleOffer != null)
			{
				for (int i = 0; i < firstEligibleOffer.Offers.Count; ++i)
				{
					Offer subOffer = firstEligibleOffer.Offers [i];
					AddPlatformIdentifiersForOffer (subOffer, platformIdentifiers, catalog);
				}
			}
		}

		private void TryAddPlatformIdFromSkuId(string skuId, ICollection<string> platformSkuIds, Catalog catalog)
		{
			// Only cash SKUs need platform prices. Unknown SKUs and SKUs in other currencies are
			// skipped, and a missing or empty identifier for the current platform is not added.
			Sku sku = catalog.GetSku (skuId);

			//only get platform skus for cash products
			if (sku == null || sku.Currency != "cash") return;

			string platformIdentifier;
			sku.PlatformIdentifiers.TryGetValue(PurchasingPlatformProvider.GetPurchasingPlatform(), out platformIdentifier);
			if (!string.IsNullOrEmpty (platformIdentifier))
			{
				platformSkuIds.Add(platformIdentifier);
			}
		}
			
		/// <summary>
		/// The keys come from the caller's dictionary, so Add never sees a duplicate key. Any
		/// exception while building reports (false, null) instead of a partial result.
		/// </summary>
		private void DoStoreOffersFromTargetedOffers(IEnumerable<KeyValuePair<string, IList<Offer>>> targetedOffers,
			System.Action<bool, Dictionary<string, IList<StoreOffer>>> onCompletionBoolIsSuccess,
			Catalog catalog,
			IDictionary<string, StoreData> storeDataDictionary)
		{
			try
			{
				var dictionary = new Dictionary<string, IList<StoreOffer>>();
				foreach (var targetedOffer in targetedOffers)
				{
					dictionary.Add(
						targetedOffer.Key, StoreOfferProvider.StoreOffersFromTargetedOffers(targetedOffer.Value, catalog, storeDataDictionary)
					);
				}

				onCompletionBoolIsSuccess (true, dictionary);
			}
			catch (System.Exception e)
			{
				Logger.LogError ("MTX", string.Format ("[StoreOfferGenerator caught: {0}", e));
				onCompletionBoolIsSuccess (false, null);
			}
		}
	}

	/// <summary>
	/// A one-way flag: Cancel cannot be undone. It is read only when a callback starts, so it does
	/// not interrupt building that is already running.
	/// </summary>
	public class SimpleCancelTracker
	{
		public bool IsCanceled { get; private set; }
		public void Cancel() { IsCanceled = true; }
	}
}
