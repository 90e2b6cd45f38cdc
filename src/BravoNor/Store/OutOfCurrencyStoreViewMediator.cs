/*
 * Adapts the generic store flow to the out-of-currency popup. It requests content through
 * RequestStoreContentSignal and trims the offers through OffersBuilder using View.GemsNeeded.
 * Every result goes into the gems tab. PersistentStoreModel.IsWaitingForOffers is set on register
 * and on retry, and cleared once offers load or turn out unavailable. After a purchase completes,
 * the view's attempted request is dispatched on HandlePurchaseOrPopGemStoreSignal.
 */
using System;

namespace BravoNor.Store
{
	public sealed class OutOfCurrencyStoreViewMediator : StoreViewMediator
	{
		[Inject]
		public OutOfCurrencyStoreView View
		{
			private get;
			set;
		}

		[Inject]
		public OutOfCurrencyStoreOffersBuilder OffersBuilder
		{
			private get;
			set;
		}

		[Inject]
		public PersistentStoreModel PersistentStoreModel
		{
			private get;
			set;
		}

		[Inject]
		public RequestStoreContentSignal RequestStoreContentSignal
		{
			private get;
			set;
		}

		[Inject]
		public OnOffersLoadedSignal OnOffersLoadedSignal
		{
			private get;
			set;
		}

		[Inject]
		public OnOffersNotAvailableSignal OnOffersNotAvailableSignal
		{
			private get;
			set;
		}

		protected override StoreView GetView()
		{
			return View;
		}

		public override void OnRegister()
		{
			base.OnRegister();
			// These listeners must be removed in OnRemove with the same method groups.
			OnOffersLoadedSignal.AddListener(OnOffersLoaded);
			OnOffersNotAvailableSignal.AddListener(OnOffersNotAvailable);
			PersistentStoreModel.IsWaitingForOffers = true;
		}

		public override void OnRemove()
		{
			base.OnRemove();
			OnOffersLoadedSignal.RemoveListener(OnOffersLoaded);
			OnOffersNotAvailableSignal.RemoveListener(OnOffersNotAvailable);
		}

		protected override void HandlePurchaseRequestComplete()
		{
			base.Logger.LogDebug("MTX", "[" + GetType() + "] HandlePurchaseRequestComplete");
			base.HandlePurchaseRequestComplete();
			HandlePurchaseOrPopGemStoreSignal.Dispatch(View.AttemptedPurchaseRequest);
		}

		protected override void OnOffersLoaded(StoreOffers storeOffers)
		{
			PersistentStoreModel.IsWaitingForOffers = false;
			base.OnOffersLoaded(storeOffers);
		}

		protected override void OnOffersNotAvailable()
		{
			PersistentStoreModel.IsWaitingForOffers = false;
			base.OnOffersNotAvailable();
		}

		protected override void OnGetOffersRetryButtonPressed()
		{
			PersistentStoreModel.IsWaitingForOffers = true;
			base.OnGetOffersRetryButtonPressed();
		}

		protected override void AddOffersToView(StoreOffers storeOffers)
		{
			// The trimming uses the GemsNeeded value at the moment offers arrive.
			AddOffersToView("gems", OffersBuilder.GetTrimmedOffers(View.GemsNeeded, storeOffers));
		}

		protected override UnityEngine.GameObject GameObjectForStoreOffer(StoreOffer storeOffer)
		{
			string fulfillmentType = storeOffer.FulfillmentType;
			if (fulfillmentType == "gems")
			{
				// Only the "gems" fulfillment type is supported. The cast through object throws if
				// the offer is not a SingleSkuStoreOfferData.
				return BuildGemsStoreOffer((SingleSkuStoreOfferData)(object)storeOffer);
			}
			throw new Exception("Unsupported fulfillment type: " + storeOffer.FulfillmentType);
		}

		protected override void AddOfferGameObjectToView(string placement, StoreOffer storeOffer, UnityEngine.GameObject offerView)
		{
			// The placement is ignored, because this view has only the gems tab.
			View.AddOfferToGems(offerView);
		}

		protected override void ShowStore()
		{
			View.ShowGemsTab();
		}

		protected override void GetStoreOffers()
		{
			base.Logger.LogDebug("MTX", "[OutOfCurrencyViewMediator] GetStoreOffers");
			RequestStoreContentSignal.Dispatch();
		}

		public override void HandlePlayerInventoryUpdated()
		{
			base.Logger.LogDebug("MTX", "[OutOfCurrencyViewMediator] HandlePlayerInventoryUpdated");
			// Any inventory change re-requests all content, so trimming reruns on fresh data.
			RequestStoreContentSignal.Dispatch();
		}
	}
}
