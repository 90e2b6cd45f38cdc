/*
 * Keeps one badge count per category for the store button and sums those counts on request. After
 * injection it listens for unfulfilled-purchase changes, offer loads and unopened-pack changes,
 * and reads the pack and unfulfilled counts once at the start. Each update stores the new count
 * and dispatches StoreButtonViewBadgeCountChangedSignal, so mediators re-read their totals.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Purchasing;
using BravoNor.Inventory;
using strange.extensions.context.api;
using UnopenedPackCountChangedSignal = BravoNor.Inventory.UnopenedPackCountChangedSignal;

namespace BravoNor.Store
{
	public class StoreButtonViewBadgeCountAggregator : IStoreButtonViewBadgeCountAggregator
	{
		[Inject] public StoreButtonViewBadgeCountChangedSignal StoreButtonViewBadgeCountChangedSignal { private get; set; }
		[Inject] public UnfulfilledPurchaseTrackingChangedSignal UnfulfilledPurchaseTrackingChangedSignal { private get; set; }
		[Inject] public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }
		[Inject] public INewStoreOffersTracker NewStoreOffersTracker { private get; set; }
		[Inject] public OnOffersLoadedSignal OnOffersLoadedSignal { private get; set; }
		[Inject] public ChannelLogger ChannelLogger { private get; set; }
		[Inject] public UnopenedPacksService UnopenedPacksService { private get; set; }
		[Inject] public UnopenedPackCountChangedSignal UnopenedPackCountChangedSignal { private get; set; }

		/// <summary>
		/// A category has no entry until its first SetCountOfCategory call; NewOffers stays absent
		/// until offers load, and an absent category adds nothing to any total.
		/// </summary>
		private readonly Dictionary<StoreButtonViewBadgeCountCategory, int> BadgeCountsDictionary = new Dictionary<StoreButtonViewBadgeCountCategory, int>();

		/// <summary>
		/// Runs after property injection, so the injected signals and services are already set when
		/// the listeners are attached.
		/// </summary>
		[PostConstruct]
		public void Init()
		{
			AddListeners();
			InitializeStartingValues();
		}

		private void AddListeners()
		{
			UnfulfilledPurchaseTrackingChangedSignal.AddListener(OnUnfulfilledPurchaseTrackingChanged);
			OnOffersLoadedSignal.AddListener(OnStoreOffersLoaded);
			UnopenedPackCountChangedSignal.AddListener(UpdateUnopenedPacksCount);
		}

		private void InitializeStartingValues()
		{
			UpdateUnopenedPacksCount();
			UpdateUnfulfilledPurchasesCount();
		}

		public void SetCountOfCategory(StoreButtonViewBadgeCountCategory badgeCountCategory, int count)
		{
			// Dispatches on every call, even when the stored value does not change.
			BadgeCountsDictionary[badgeCountCategory] = count;
			StoreButtonViewBadgeCountChangedSignal.Dispatch();
		}

		public int GetTotalCount()
		{
			int totalCount = 0;
			foreach (KeyValuePair<StoreButtonViewBadgeCountCategory, int> keyValuePair in BadgeCountsDictionary)
			{
				totalCount += keyValuePair.Value;
			}
			return totalCount;
		}

		/// <summary>
		/// Adds each stored count once per matching entry in categories; e.g. with UnopenedPacks=2
		/// and NewOffers=3, passing NewOffers gives 3, passing NewOffers twice gives 6, and an
		/// empty array gives 0.
		/// </summary>
		public int GetTotalCount(params StoreButtonViewBadgeCountCategory[] categories)
		{
			int totalCount = 0;
			foreach (KeyValuePair<StoreButtonViewBadgeCountCategory, int> keyValuePair in BadgeCountsDictionary)
			{
				foreach (var category in categories)
				{
					if (keyValuePair.Key == category)
					{
						totalCount += keyValuePair.Value;	
					}
				}
			}

			return totalCount;
		}

		private void OnUnfulfilledPurchaseTrackingChanged()
		{
			UpdateUnfulfilledPurchasesCount();
			// The indexer cannot miss here because UpdateUnfulfilledPurchasesCount has just
			// written this key.
			ChannelLogger.LogVerbose("OFFERS", $"Count of unfulfilled purchases (for badging) is {BadgeCountsDictionary[StoreButtonViewBadgeCountCategory.UnfulfilledPurchases]}");
		}

		private void OnStoreOffersLoaded(StoreOffers storeOffers)
		{
			// INewStoreOffersTracker decides how many of the loaded offers count as new, and that
			// number replaces the previous NewOffers count.
			int countOfNewOffers = NewStoreOffersTracker.GetCountOfNewOffers(storeOffers);
			SetCountOfCategory(StoreButtonViewBadgeCountCategory.NewOffers, countOfNewOffers);
			ChannelLogger.LogVerbose("OFFERS", $"Count of new store offers (for badging) is {countOfNewOffers}");
		}

		private void UpdateUnopenedPacksCount()
		{
			int unopenedPacks = UnopenedPacksService.GetPacksToOpen().Count;
			SetCountOfCategory(StoreButtonViewBadgeCountCategory.UnopenedPacks,unopenedPacks);
		}
		
		private void UpdateUnfulfilledPurchasesCount()
		{
			int unfulfilledPurchases = UnfulfilledPurchaseTracker.GetUnfulfilledPurchaseReceipts().Count;
			SetCountOfCategory(StoreButtonViewBadgeCountCategory.UnfulfilledPurchases, unfulfilledPurchases);
		}
	}
}
