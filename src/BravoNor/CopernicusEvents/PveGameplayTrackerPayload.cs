/*
 * Builds the row sent to the PvE gameplay table at the end of a game. The constructor keeps the
 * results of Clone on the PvE and common event data, and GetPayloadItems reads from those objects
 * rather than from the caller's instances. GetPayloadItems starts from the base payload for the
 * table and adds the PvE and shared columns. It then combines that table with the columns produced
 * by the common payload builder.
 */
namespace BravoNor.CopernicusEvents
{
    using System.Collections;
    using Common;
    using Core.Services;
    using Multiplayer.Config;

    public class PveGameplayTrackerPayload : IGameplayTrackerPayload
    {
        /// <summary>
        /// These are column names used as Hashtable keys. Each must differ from the others and from
        /// any key the base payload already holds, since Add rejects duplicates.
        /// </summary>
        public const string NEW_PLAYER_ELO_COLUMN_NAME = "PvEElo";
        public const string PLAYER_ELO_CHANGE_COLUMN_NAME = "PvEEloChange";
        public const string PROGRESSION_ID_COLUMN_NAME = "ProgressionID";
        public const string NODE_ID_COLUMN_NAME = "NodeID";

        public const string TIMES_HERO_POWER_USED_COLUMN_NAME = "TimesHeroPowerUsed";
        public const string GEMS_COLLECTED_COLUMN_NAME = "GemsCollected";
        public const string CURRENT_GEM_BALANCE_COLUMN_NAME = "CurrentGemBalance";
        public const string DECK_ID_COLUMN_NAME = "DeckID";

        public const string REWARD_CHOICE_ONE_COLUMN_NAME = "RewardChoiceOne";
        public const string REWARD_CHOICE_TWO_COLUMN_NAME = "RewardChoiceTwo";
        public const string REWARD_CHOSEN_COLUMN_NAME = "RewardChosen";

        public const string TIMES_BLOCKED_COLUMN_NAME = "TimesBlocked";

        readonly CopernicusPveGameplayEventData PveEventData;
        readonly CopernicusCommonGameplayEventData CommonEventData;
        readonly CommonGameplayTrackerPayloadBuilder CommonPayloadBuilder;
        readonly ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder;

        public PveGameplayTrackerPayload(
            CopernicusPveGameplayEventData pveEventData,
            CopernicusCommonGameplayEventData commonEventData,
            HeroDataService heroDataService,
            AssetBundleInfoProvider assetBundleInfoProvider,
            ICopernicusBasePayloadBuilder basePayloadBuilder)
        {
            // The fields below come from these Clone results, not from the passed-in instances.
            PveEventData = (CopernicusPveGameplayEventData)pveEventData.Clone();
            CommonEventData = (CopernicusCommonGameplayEventData)commonEventData.Clone();
            CommonPayloadBuilder = new CommonGameplayTrackerPayloadBuilder(
                commonEventData, heroDataService, assetBundleInfoProvider);
            CopernicusBasePayloadBuilder = basePayloadBuilder;
        }

        public CopernicusTables Table
        {
            get { return CopernicusTables.Gameplay_PvE; }
        }

        public Hashtable GetPayloadItems()
        {
            // The base builder supplies the starting table, and every column added below goes into
            // that same Hashtable.
            Hashtable basePayload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(
                CopernicusTables.Gameplay_PvE);

            basePayload.Add(NEW_PLAYER_ELO_COLUMN_NAME, PveEventData.NewPlayerElo);
            basePayload.Add(PLAYER_ELO_CHANGE_COLUMN_NAME, PveEventData.PlayerEloChange);
            basePayload.Add(PROGRESSION_ID_COLUMN_NAME, PveEventData.ProgressionId);
            basePayload.Add(NODE_ID_COLUMN_NAME, PveEventData.NodeId);

            // Hero power usage and the reward columns come from the common event data, while gems,
            // deck and block count come from the PvE data.
            basePayload.Add(TIMES_HERO_POWER_USED_COLUMN_NAME, CommonEventData.TimesHeroPowerUsed);
            basePayload.Add(GEMS_COLLECTED_COLUMN_NAME, PveEventData.GemsEarned);
            basePayload.Add(CURRENT_GEM_BALANCE_COLUMN_NAME, PveEventData.CurrentGemBalance);
            basePayload.Add(DECK_ID_COLUMN_NAME, PveEventData.PlayerDeckId);

            basePayload.Add(REWARD_CHOICE_ONE_COLUMN_NAME, CommonEventData.RewardChoiceOne);
            basePayload.Add(REWARD_CHOICE_TWO_COLUMN_NAME, CommonEventData.RewardChoiceTwo);
            basePayload.Add(REWARD_CHOSEN_COLUMN_NAME, CommonEventData.RewardChosen);

            basePayload.Add(TIMES_BLOCKED_COLUMN_NAME, PveEventData.TimesBlocked);

            Hashtable commonPayload = CommonPayloadBuilder.BuildPayload();

            // HashtableMerger combines the common builder's columns with these columns into the
            // table that is returned.
            return HashtableMerger.Merge(commonPayload, basePayload);
        }
    }
}
