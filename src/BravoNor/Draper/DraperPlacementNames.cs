/*
 * Placement name strings used when requesting ads from Draper.
 */
namespace BravoNor.Draper {
    public class DraperPlacementNames {
        public static readonly string PersistentStore = "persistentStore";
        public static readonly string FeaturedOffersStore = "featuredOffers";
        public static readonly string SessionStartInterstitial = "sessionStartInterstitial";
        public static readonly string LandingScreenInterstitial = "OverHQsInterstitial";
        /// <summary>
        /// The const entries are compiled into callers and can be used as switch labels, while the
        /// static readonly ones are read at runtime.
        /// </summary>
        public const string POST_PVE_GAME_INTERSTITIAL = "postGameInterstitial";
        public const string POST_PVP_GAME_INTERSTITIAL = "GameEnd_PvP";
        public const string POST_BATTLE_OF_THE_DAY_INTERSTITIAL = "POSTBotD";
    }
}
