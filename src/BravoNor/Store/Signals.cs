/*
 * Strange signal types that carry store events between store commands, mediators and views: offer
 * loading results, purchase button SKUs, scroll locking, tutorial progress and badge updates.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Store
{
	public class RequestStoreContentSignal : Signal {}
	public class OnOffersLoadedSignal : Signal<StoreOffers> {}
	public class OnOffersNotAvailableSignal : Signal {}
	public class BuyButtonClickedForSkuSignal : Signal<string> {}
	public class ChangeStoreScrollabilitySignal : Signal<bool> { }
    public class LandingScreenStoreTutorialSeenSignal : Signal { }
    public class StoreTutorialSeenSignal : Signal { }
    public class StoreButtonViewBadgeCountChangedSignal : Signal { }
}
