/*
 * Feature toggle identifiers with None at zero; values follow declaration order, so if they are
 * stored or compared as numbers, new keys belong at the end.
 */
namespace BravoNor.Common
{
	public enum GatsFeatureToggleKeys
	{
		None,
		DraperInterstitials,
		GetActiveQuests,
		FeaturedStoreOffers,
		AllStoreOffers,
		NewPlayersMustMakeFactionSelectionInPvP,
		NewPlayersInitiallySelectZombieFactionInPvP,
		IncentivizedAds2,
		StoreVideoAds,
		ScheduledEvents,
		ServerAuthoritativePvp,
		PackOpeningGroupByPack,
		FancyDeckSelectorFlippyTappy,
		MonitorMemory,
		SkipDeckEditorFtue,
		HeroPurchase,
		HideFutureEventCards,
		ShowFullPveProgressionCounter,
		TurboButton,
		BattleOfTheDay,
		HeroLevels,
		Inbox,
		InboxBottomBar
	}
}
