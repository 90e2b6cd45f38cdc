/*
 * Connects a StoreButtonView to store state: it copies the aggregator's total for the view's own
 * categories into the badge whenever the badge-count signal fires, updates the expiring-offer
 * banner when offers load, and turns button taps into ShowStoreSignal. Every listener added in
 * OnRegister is removed in OnRemove.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Store
{
	public class StoreButtonViewMediator : Mediator
	{
		[Inject] public StoreButtonView View { private get; set; }
		[Inject] public ShowStoreSignal ShowStoreSignal { private get; set; }
		[Inject] public OnOffersLoadedSignal OnOffersLoadedSignal { private get; set; }
		[Inject] public IStoreButtonViewBadgeCountAggregator StoreButtonViewBadgeCountAggregator { private get; set; }
		[Inject] public StoreButtonViewBadgeCountChangedSignal StoreButtonViewBadgeCountChangedSignal { private get; set; }

		public override void OnRegister()
		{
			View.OnButtonTappedSignal.AddListener(HandleButtonTapped);
			StoreButtonViewBadgeCountChangedSignal.AddListener(SetBadgeCountFromAggregator);
			OnOffersLoadedSignal.AddListener(HandleStoreOffersLoaded);
			// Reads the current total once at registration, since counts set earlier sent no
			// signal that this mediator heard.
			SetBadgeCountFromAggregator();
		}

		public override void OnRemove()
		{
			View.OnButtonTappedSignal.RemoveListener(HandleButtonTapped);
			StoreButtonViewBadgeCountChangedSignal.RemoveListener(SetBadgeCountFromAggregator);
			OnOffersLoadedSignal.RemoveListener(HandleStoreOffersLoaded);
		}

		private void HandleStoreOffersLoaded(StoreOffers offers)
		{
			// Null offers, or offers without a banner expiration, hide the banner.
			if (offers == null)
			{
				View.DisableExpiringOfferBanner();
				return;
			}
			
			var soonestExpiration = offers.GetSoonestExpirationWithBanner();
			if (soonestExpiration.HasValue)
			{
				View.SetExpiringOfferBanner(soonestExpiration.Value);
			}
			else
			{
				View.DisableExpiringOfferBanner();
			}
		}

		private void HandleButtonTapped()
		{
			// A tap opens Featured only when NewOffers is among this view's categories and its
			// count is above zero; otherwise it opens LandingPage.
			if (IsNotificationShowingForCategory(StoreButtonViewBadgeCountCategory.NewOffers))
			{
				ShowStoreSignal.Dispatch(StoreTab.Featured);
			}
			else
			{
				ShowStoreSignal.Dispatch(View.LandingPage);
			}
		}

		private bool IsNotificationShowingForCategory(StoreButtonViewBadgeCountCategory category)
		{
			return View.BadgeCounterCategories.Contains(category) && StoreButtonViewBadgeCountAggregator.GetTotalCount(category) > 0;
		}

		private void SetBadgeCountFromAggregator()
		{
			int countToDisplay = StoreButtonViewBadgeCountAggregator.GetTotalCount(View.BadgeCounterCategories.ToArray());
			View.SetNotificationBadgeCount(countToDisplay);
		}
	}
}
