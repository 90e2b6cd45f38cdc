/*
 * Builds the row sent to the PvP gameplay table at the end of a match. Match, reward and counter
 * values come from the results of Clone on the PvP and common event data taken in the constructor.
 * Star balance and rank are instead fetched from PvpDataService at the moment GetPayloadItems
 * runs. The columns go into the base payload for the table, which is then merged with the common
 * builder's columns.
 */
namespace BravoNor.CopernicusEvents
{
    using System.Collections;
    using Common;
    using PVP;
    using Core.Services;
    using Multiplayer.Config;

    public class PvpGameplayTrackerPayload : IGameplayTrackerPayload
    {
        public const string MATCH_ID_COLUMN_NAME = "MatchID";
        public const string LIFETIME_PVP_GAMES_COLUMN_NAME = "LifetimePvPGames";
        public const string TIME_TO_MATCH_COLUMN_NAME = "TimeToMatch";

        /// <summary>
        /// These four columns carry the same values as the PvE payload's hero power and reward
        /// columns, but under PvP-specific names.
        /// </summary>
        public const string TIMES_HERO_POWER_USED_COLUMN_NAME = "HeroPowerUsed";
        public const string REWARD_CHOICE_ONE_COLUMN_NAME = "AwardOffered1";
        public const string REWARD_CHOICE_TWO_COLUMN_NAME = "AwardOffered2";
        public const string REWARD_CHOSEN_COLUMN_NAME = "AwardChosen";

        public const string DUPLICATE_PLAYS_COUNT_COLUMN_NAME = "DuplicatePlays";
        public const string GAME_MODE_COLUMN_NAME = "GameMode";
        public const string STARS_EARNED_COLUMN_NAME = "StarsEarned";
        public const string STAR_BALANCE_COLUMN_NAME = "StarBalance";
        public const string PLAYER_RANK_COLUMN_NAME = "PlayerRank";

        readonly CopernicusPvpGameplayEventData PvpEventData;
        readonly CopernicusCommonGameplayEventData CommonEventData;
        readonly CommonGameplayTrackerPayloadBuilder CommonPayloadBuilder;
        readonly ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder;
        readonly PvpDataService PvpDataService;

        public PvpGameplayTrackerPayload(
            CopernicusPvpGameplayEventData pvpEventData,
            CopernicusCommonGameplayEventData commonEventData,
            HeroDataService heroDataService,
            AssetBundleInfoProvider assetBundleInfoProvider,
            ICopernicusBasePayloadBuilder basePayloadBuilder,
            PvpDataService pvpDataService)
        {
            PvpEventData = (CopernicusPvpGameplayEventData)pvpEventData.Clone();
            CommonEventData = (CopernicusCommonGameplayEventData)commonEventData.Clone();
            CommonPayloadBuilder = new CommonGameplayTrackerPayloadBuilder(
                commonEventData, heroDataService, assetBundleInfoProvider);
            CopernicusBasePayloadBuilder = basePayloadBuilder;
            PvpDataService = pvpDataService;
        }

        public CopernicusTables Table
        {
            get { return CopernicusTables.Gameplay_PvP; }
        }

        public Hashtable GetPayloadItems()
        {
            Hashtable basePayload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(
                CopernicusTables.Gameplay_PvP);

            basePayload.Add(MATCH_ID_COLUMN_NAME, PvpEventData.PvpMatchId);
            basePayload.Add(LIFETIME_PVP_GAMES_COLUMN_NAME, PvpEventData.LifetimePvpGames);
            // TimeToMatch is a nullable float that is null when the game was initialized as PvE.
            // Hashtable accepts null values, so the key is still added with null.
            basePayload.Add(TIME_TO_MATCH_COLUMN_NAME, PvpEventData.TimeToMatch);

            basePayload.Add(TIMES_HERO_POWER_USED_COLUMN_NAME, CommonEventData.TimesHeroPowerUsed);
            basePayload.Add(REWARD_CHOICE_ONE_COLUMN_NAME, CommonEventData.RewardChoiceOne);
            basePayload.Add(REWARD_CHOICE_TWO_COLUMN_NAME, CommonEventData.RewardChoiceTwo);
            basePayload.Add(REWARD_CHOSEN_COLUMN_NAME, CommonEventData.RewardChosen);

            basePayload.Add(DUPLICATE_PLAYS_COUNT_COLUMN_NAME, PvpEventData.NumDuplicatePlays);

            // The null-conditional call stores null when no mode is set. For a set mode, including
            // PvpMode.None, it stores the enum name as a string.
            basePayload.Add(GAME_MODE_COLUMN_NAME, PvpEventData.PvpGameMode?.ToString());
            basePayload.Add(STARS_EARNED_COLUMN_NAME, PvpEventData.StarsEarned);
            // These two columns are read live rather than from the cloned data, so they reflect
            // the player's PvP data at the time the payload is built.
            basePayload.Add(STAR_BALANCE_COLUMN_NAME, PvpDataService.GetPvpData().Stars);
            basePayload.Add(PLAYER_RANK_COLUMN_NAME, PvpDataService.GetPvpData().Rank);

            Hashtable commonPayload = CommonPayloadBuilder.BuildPayload();

            return HashtableMerger.Merge(commonPayload, basePayload);
        }
    }
}
