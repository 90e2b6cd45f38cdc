/*
 * Locally kept player settings and counters: birthdate and age check, audio volumes, notification
 * and sharing choices, win and loss streaks, recent decks per faction, seen content,
 * scheduled-event boost state, PvP preferences and daily battle bookkeeping. It is a plain field
 * bag with no logic. Collections start empty, several timestamps start at the UTC time of
 * construction, and the others start at DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Data
{
    [ExcludeFromCodeCoverage]
    public class LocalData
    {
        /// <summary>
        /// There is no initialiser, so this is DateTime.MinValue until set, unlike the timestamps
        /// below that start at the current UTC time.
        /// </summary>
        public DateTime Birthdate;
        public bool IsAgeCompliant;

        public HashSet<int> Legacy_SeenCards = new HashSet<int>();
        public HashSet<int> Legacy_SeenCardCopies = new HashSet<int>();

        /// <summary>
        /// Both volumes default to 100, and no range is enforced here.
        /// </summary>
        public float SfxVolume = 100f;
        public float MusicVolume = 100f;
        public bool SendNotifications = true;
        public bool EnableUsageSharing = true;
        public List<string> NarrativesSeen = new List<string>();
        /// <summary>
        /// These two default to the construction time, so a freshly created record treats both as
        /// happening now.
        /// </summary>
        public DateTime LastGameCompleted = DateTime.UtcNow;
        public DateTime LastReceivedNewCards = DateTime.UtcNow;
        public Dictionary<string, DateTime> LastDeckRefreshSuggestedForHero = new Dictionary<string, DateTime>();
        public Dictionary<string, DateTime> LastDeckRefreshedForHero = new Dictionary<string, DateTime>();
        /// <summary>
        /// Keeps a single string pair per faction, while RecentDeckLists keeps a list of pairs per
        /// faction.
        /// </summary>
        [Obsolete("Use RecentDeckLists Instead")]
        public Dictionary<FactionType, KeyValuePair<string, string>> RecentDecks = new Dictionary<FactionType, KeyValuePair<string, string>>();

        public int ConsecutivePveWins = 0;
        public int ConsecutivePveLosses = 0;
        public int ConsecutivePvpWins = 0;
        public int ConsecutivePvpLosses = 0;
        public int PlantWinsSinceSessionStart = 0;
        public int ZombieWinsSinceSessionStart = 0;

        public string LastNodeAttempted;

        public HashSet<string> SeenHeroes = new HashSet<string>();
        public string StoreEntrySource;
        /// <summary>
        /// Has no initialiser, so it starts at DateTime.MinValue, which is earlier than any real
        /// refresh time.
        /// </summary>
        public DateTime LastQuestRefresh;
        public bool ClickedOnRateUsDraperAd = false;
        public Dictionary<FactionType, List<KeyValuePair<string, string>>> RecentDeckLists = new Dictionary<FactionType, List<KeyValuePair<string, string>>>();
        public string LocalCurrency;

        // Daily Deal shown badge keys
        public HashSet<string> SeenStoreOfferBadgeKeys = new HashSet<string>();

        // Hero Cores
        public HashSet<string> CompletedHeroChains = new HashSet<string>();

        // New Cards
        public NewCardTracker NewCardTracker = new NewCardTracker();
        public bool SwrveHasEverBeenFullyInitialized = false;

        //Scheduled Events
        public int ScheduledEventBoostCount = -1;
        public DateTime LastScheduledEventBoostCharge = DateTime.UtcNow;
        /// <summary>
        /// Starts at int.MaxValue rather than zero, and nothing in this class changes it.
        /// </summary>
        public int EventBoostsTopOffPurchaseCheck = int.MaxValue;

        public PvpMode PvpMode;
        public bool HasCompletedFtue = false;

        public Dictionary<string, int> ScreenViews = new Dictionary<string, int>();

        public PlayerDataLevel PlayerDataLevel;

        // PvP Match History
        public string LastKnownPvpMatchId = null;
        /// <summary>
        /// Unlike the collections, these two references start as null, so readers must check them
        /// before use.
        /// </summary>
        public IdentityReconciliationHistory ProfileSelectionHistory = null;
        public FriendsInformationCache FriendsInformationCache = null;
        public FactionType PvpFaction = FactionType.All;
        /// <summary>
        /// A separate list from PlayerInventory.UnopenedBoosterPacks; nothing here keeps the two in
        /// step.
        /// </summary>
        public List<UnopenedBoosterPack> UnopenedBoosterPacks = new List<UnopenedBoosterPack>();
        public string LastUsedPlantRecipe;
        public string LastUsedZombieRecipe;

        // Daily Battles
        public Dictionary<string, List<int>> DebugDailyBattleProgress = new Dictionary<string, List<int>>();
        public bool AwaitingDailyBattleBoosterReward;
        public int NumberOfTodaysDailyBattleAttempts;
        public DateTime LastDailyBattleCompletionUtc;
        /// <summary>
        /// Starts at construction time, unlike LastDailyBattleCompletionUtc, which starts at
        /// DateTime.MinValue.
        /// </summary>
        public DateTime EligibleDailyBattleRetryTime = DateTime.UtcNow;
    }
}
