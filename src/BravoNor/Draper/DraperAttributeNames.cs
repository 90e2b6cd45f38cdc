/*
 * Defines the attribute key strings used in Draper ad requests, plus an array of most of them. The
 * string values are the keys, not the constant names. Changing a value changes the key, while
 * renaming a constant does not. Dictionaries built with the default comparer match keys
 * case-sensitively, and some values such as "uuid", "gamesPlayed" and "device" are lowercase.
 * Per-hero keys built elsewhere, such as a hero id followed by "QuestProgress", have no constant
 * here.
 */
namespace BravoNor.Draper {
    public abstract class DraperAttributeNames {
        public const string AGE_VERIFIED_KEY = "AgeVerified";
        public const string ASSET_VERSION_KEY = "AssetVersion";
        public const string CLIENT_TEST_KEY = "ClientTest";
        public const string CLIENT_VERSION_KEY = "ClientVersion";
        public const string CONSECUTIVE_PVE_LOSSES = "ConsecutivePVELoss";
        public const string CONSECUTIVE_PVP_LOSSES = "ConsecutivePVPLoss";
        public const string CONSECUTIVE_PVE_WINS = "ConsecutivePVEWins";
        public const string CONSECUTIVE_PVP_WINS = "ConsecutivePVPWins";
        public const string DAYS_SINCE_INSTALL_KEY = "DaysSinceInstall";
        public const string DAYS_SINCE_LAST_CASH_PURCHASE_KEY = "LstPrchDays";
        public const string PLANT_WINS_SINCE_SESSION_START = "SessionWinsP";
        public const string PLAYER_LOCAL_CURRENCY_KEY = "Currency";
        public const string PRIMARY_SIDE_KEY = "PrimarySide";
        public const string TOTAL_CENTS_SPENT = "TotSpent";
        public const string TOTAL_GAMES_PLAYED = "gamesPlayed";
        public const string TOTAL_GEMS_IN_INVENTORY_KEY = "TotGems";
        public const string TOTAL_PLANT_PVE_WINS = "TotPlantPvEWins";
        public const string TOTAL_PVE_WINS = "TotPvEWins";
        public const string TOTAL_ZOMBIE_PVE_WINS = "TotZombiePvEWins";
        public const string UUID = "uuid";
        public const string ZOMBIE_WINS_SINCE_SESSION_START = "SessionWinsZ";
        public const string TOTAL_QUEST_COMPLETIONS = "TotQuestComplete";
        public const string TOTAL_HEROES_OWNED = "TotHeroesOwned";
        public const string UNIQUE_PLANT_NODES_COMPLETED = "HighPlantNode";
        public const string UNIQUE_ZOMBIE_NODES_COMPLETED = "HighZombieNode";
        public const string LAST_HERO_PLAYED_NAME = "LastHero";
        public const string DAYS_SINCE_LAST_QUEST_COMPLETION = "DaysSinceLastQuest";
        public const string AB_TEST_GROUPS_STRING = "AbTests";
        public const string RATED = "Rated";
        public const string DAYS_SINCE_PVP = "DaysSincePvP";
        public const string QUEST_LINEAR_PROGRESSION = "QuestLinearProgression";
        public const string DEVICE_TYPE = "device";
        public const string QUESTS_ACTIVE = "QuestsActive";
        public const string TIME_SINCE_LAST_AD = "TimeSinceAd";
        public const string DAYS_SINCE_LAST_SESSION = "DaysSinceLastSession";
        public const string STINGER_EVENT_FINISHED = "StingerEventFinished";
        public const string SCHEDULED_EVENT_BONUS_COLORS = "ScheduledEventBonusColors";
        public const string BATTLE_OF_THE_DAY_ATTEMPT_COUNT = "BOTDAttempt";
        public const string BATTLE_OF_THE_DAY_IS_TODAY_COMPLETE = "BOTDComplete";
        public const string BATTLE_OF_THE_DAY_DAYS_COMPLETE_THIS_WEEK = "TOTBOTDComplete";
        /// <summary>
        /// Together with the abstract modifier, the protected constructor stops the class from
        /// being instantiated, so it serves only as a holder for its constants and static array.
        /// </summary>
        protected DraperAttributeNames() { }

        /// <summary>
        /// Leaves out ASSET_VERSION_KEY, CLIENT_VERSION_KEY and the three BATTLE_OF_THE_DAY keys,
        /// so code iterating this array will not see those. It is a public static array, so every
        /// caller shares the one instance.
        /// </summary>
        public static string[] AllAttributeNames = {
            AB_TEST_GROUPS_STRING,
            AGE_VERIFIED_KEY,
            CLIENT_TEST_KEY,
            CONSECUTIVE_PVE_WINS,
            CONSECUTIVE_PVP_WINS,
            CONSECUTIVE_PVE_LOSSES,
            CONSECUTIVE_PVP_LOSSES,
            DAYS_SINCE_INSTALL_KEY,
            DAYS_SINCE_LAST_CASH_PURCHASE_KEY,
            DAYS_SINCE_PVP,
            DAYS_SINCE_LAST_QUEST_COMPLETION,
            DAYS_SINCE_LAST_SESSION,
            DEVICE_TYPE,
            LAST_HERO_PLAYED_NAME,
            PLANT_WINS_SINCE_SESSION_START,
            PLAYER_LOCAL_CURRENCY_KEY,
            QUEST_LINEAR_PROGRESSION,
            QUESTS_ACTIVE,
            PRIMARY_SIDE_KEY, 
            RATED,
            SCHEDULED_EVENT_BONUS_COLORS,
            STINGER_EVENT_FINISHED,
            TIME_SINCE_LAST_AD,
            TOTAL_CENTS_SPENT, 
            TOTAL_GEMS_IN_INVENTORY_KEY, 
            TOTAL_GAMES_PLAYED, 
            TOTAL_HEROES_OWNED, 
            TOTAL_PLANT_PVE_WINS, 
            TOTAL_PVE_WINS, 
            TOTAL_QUEST_COMPLETIONS, 
            TOTAL_ZOMBIE_PVE_WINS, 
            UNIQUE_PLANT_NODES_COMPLETED,
            UNIQUE_ZOMBIE_NODES_COMPLETED,
            UUID, 
            ZOMBIE_WINS_SINCE_SESSION_START 
        };
    }
}
