/*
 * Builds the common fields that are merged into analytics rows. Init runs once after injection. It
 * registers one fill action per field key, and each action adds exactly that key to a Hashtable.
 * It also maps each known table to its extra field names. BuildBasePayloadForTable gives a mapped
 * table the three shared fields plus its listed fields, while an unmapped table gets every field.
 * BuildBasePayload always gives every field.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Config;
using BravoNor.Progression;
using BravoNor.PVP;
using BravoNor.Purchasing;
using BravoNor.Swrve;
using strange.extensions.injector.api;

namespace BravoNor.CopernicusEvents
{
    public class CopernicusBasePayloadBuilder: ICopernicusBasePayloadBuilder
    {
        public const string OS_VERSION_KEY_NAME = "OSVersion";
        public const string HARDWARE_VERSION_KEY_NAME = "HardwareVersion";
        public const string COUNTRY_KEY_NAME = "Country";
        public const string ENVIRONMENT_KEY_NAME = "Environment";
        public const string LIVE_ENVIRONMENT_VALUE_NAME = "LIVE";
        public const string TEST_ENVIRONMENT_VALUE_NAME = "TEST";
        public const string FUE_COMPLETE_KEY_NAME = "FUEComplete";
        public const string LIFETIME_GAMES_KEY_NAME = "LifetimeGames";
        public const string FACEBOOK_CONNECTED_KEY_NAME = "Connected";
        public const string TRANSACTION_COUNT_KEY_NAME = "TransactionCount";
        public const string TEST_ID_KEY_NAME = "TestID";
        public const string SESSION_ID_KEY_NAME = "SessionID";
        public const string PLAYER_ID_KEY_NAME = "PlayerID";

        [Inject] public SystemInfoProvider SystemInfoProvider { private get; set; }
        [Inject] public NativePlatformBridge NativePlatformBridge { private get; set; }
        [Inject] public BuildInfoProvider BuildInfoProvider { private get; set; }
        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }
        [Inject] public UserService UserService { private get; set; }
        [Inject] public ProgressionUtility ProgressionUtility { private get; set; }
        [Inject] public FacebookInfoProvider FacebookInfoProvider { private get; set; }
        [Inject] public PurchaseInfoProvider PurchaseInfoProvider { private get; set; }
        [Inject] public IHeroesSwrveClient HeroesSwrveClient { private get; set; }
        [Inject] public SessionInfoProvider SessionInfoProvider { private get; set; }
        [Inject] public IdentityProvider IdentityProvider { private get; set; }

        /// <summary>
        /// Keyed by field name. Each action adds its own key, so running the same action twice on
        /// one table throws on the duplicate Add.
        /// </summary>
        private Dictionary<string, System.Action<Hashtable>> TableFillActions;

        /// <summary>
        /// Every name listed here must be a key of TableFillActions, or the lookup in
        /// BuildBasePayloadForTable throws. The lists must not repeat the shared fields, which are
        /// added first.
        /// </summary>
        private Dictionary<CopernicusTables, IEnumerable<string>> CopernicusTableBasePayloadFieldsMappings;

        /// <summary>
        /// Added to every payload, whichever build path is used.
        /// </summary>
        private readonly string[] SharedBasePayloadFieldNames = new string[]
        {
            ENVIRONMENT_KEY_NAME,
            SESSION_ID_KEY_NAME,
            PLAYER_ID_KEY_NAME,
        };

        /// <summary>
        /// Both dictionaries are built here, so the public build methods fail if they are called
        /// before injection completes.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            TableFillActions = new Dictionary<string, System.Action<Hashtable>>();

            TableFillActions.Add(ENVIRONMENT_KEY_NAME, (table) =>
            {
                table.Add(ENVIRONMENT_KEY_NAME, BuildInfoProvider.IsLiveEnvironment() ? LIVE_ENVIRONMENT_VALUE_NAME : TEST_ENVIRONMENT_VALUE_NAME);
            });
            TableFillActions.Add(SESSION_ID_KEY_NAME, (table) =>
            {
                table.Add(SESSION_ID_KEY_NAME, SessionInfoProvider.GetSessionID());
            });
            TableFillActions.Add(PLAYER_ID_KEY_NAME, (table) =>
            {
                table.Add(PLAYER_ID_KEY_NAME, IdentityProvider.GetIdentity());
            });
            TableFillActions.Add(OS_VERSION_KEY_NAME, (table) =>
            {
                table.Add(OS_VERSION_KEY_NAME, SystemInfoProvider.GetOperatingSystemVersion());
            });
            TableFillActions.Add(HARDWARE_VERSION_KEY_NAME, (table) =>
            {
                table.Add(HARDWARE_VERSION_KEY_NAME, SystemInfoProvider.GetDeviceModel());
            });
            TableFillActions.Add(COUNTRY_KEY_NAME, (table) =>
            {
                table.Add(COUNTRY_KEY_NAME, NativePlatformBridge.GetRawCountryCode());
            });
            TableFillActions.Add(FUE_COMPLETE_KEY_NAME, (table) =>
            {
                table.Add(FUE_COMPLETE_KEY_NAME, LocalDataProvider.GetLocalData().HasCompletedFtue);
            });
            // A method rather than a lambda, because this field is conditional.
            TableFillActions.Add(LIFETIME_GAMES_KEY_NAME, TryAddLifetimeGamesItem);
            TableFillActions.Add(FACEBOOK_CONNECTED_KEY_NAME, (table) =>
            {
                table.Add(FACEBOOK_CONNECTED_KEY_NAME, FacebookInfoProvider.IsFacebookConnected());
            });
            TableFillActions.Add(TRANSACTION_COUNT_KEY_NAME, (table) =>
            {
                table.Add(TRANSACTION_COUNT_KEY_NAME, PurchaseInfoProvider.GetTotalPurchasesCount());
            });
            TableFillActions.Add(TEST_ID_KEY_NAME, (table) =>
            {
                table.Add(TEST_ID_KEY_NAME, HeroesSwrveClient.GetAssignedValueForAllCampaignResources("ab_test_id"));
            });

            CopernicusTableBasePayloadFieldsMappings = new Dictionary<CopernicusTables, IEnumerable<string>>();
            // An empty array still counts as mapped, so these tables get only the three shared
            // fields, not the full set.
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.HockeyAppErrors, new string[] { });
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.Gameplay_PvE, new string[] { COUNTRY_KEY_NAME, FUE_COMPLETE_KEY_NAME, TEST_ID_KEY_NAME });
            // For example, a PvP gameplay row starts with Environment, SessionID, PlayerID,
            // Country and TestID.
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.Gameplay_PvP, new string[] { COUNTRY_KEY_NAME, TEST_ID_KEY_NAME });
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.Crafting, new string[] { LIFETIME_GAMES_KEY_NAME });
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.Ecomm, new string[] { LIFETIME_GAMES_KEY_NAME, TEST_ID_KEY_NAME });
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.Funnel, new string[] { COUNTRY_KEY_NAME, LIFETIME_GAMES_KEY_NAME, TEST_ID_KEY_NAME });
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.GameCurrency, new string[] { LIFETIME_GAMES_KEY_NAME });
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.Social, new string[] { });
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.UIBehavior, new string[] { });
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.Transition, new string[] { COUNTRY_KEY_NAME, LIFETIME_GAMES_KEY_NAME, TEST_ID_KEY_NAME });
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.Quests, new string[] { });
            CopernicusTableBasePayloadFieldsMappings.Add(CopernicusTables.DeckEditor, new string[] { });
        }

        /// <summary>
        /// When no user is loaded the key is left out entirely rather than set to zero, so
        /// consumers must allow it to be missing.
        /// </summary>
        private void TryAddLifetimeGamesItem(Hashtable table)
        {
            if (UserService.IsUserLoaded())
            {
                table.Add(LIFETIME_GAMES_KEY_NAME, ProgressionUtility.GetCompletedGameCount());
            }
        }

        public Hashtable BuildBasePayload()
        {
            Hashtable basePayloadTable = new Hashtable();

            AddAllBasePayloadEntries(basePayloadTable);

            return basePayloadTable;
        }

        /// <summary>
        /// ContainsKey decides between the two paths. A table missing from the mapping silently
        /// gets the full field set.
        /// </summary>
        public Hashtable BuildBasePayloadForTable(CopernicusTables tableType)
        {
            Hashtable basePayloadTable = new Hashtable();

            if (CopernicusTableBasePayloadFieldsMappings.ContainsKey(tableType))
            {
                AddSharedBasePayloadEntries(basePayloadTable);

                foreach (string fieldName in CopernicusTableBasePayloadFieldsMappings[tableType])
                {
                    TableFillActions[fieldName](basePayloadTable);
                }
            }
            else
            {
                AddAllBasePayloadEntries(basePayloadTable);
            }

            return basePayloadTable;
        }

        private void AddSharedBasePayloadEntries(Hashtable table)
        {
            foreach (string fieldName in SharedBasePayloadFieldNames)
            {
                TableFillActions[fieldName](table);
            }
        }

        /// <summary>
        /// Calls all eleven fill actions, each once. LifetimeGames may still be absent if no user
        /// is loaded.
        /// </summary>
        private void AddAllBasePayloadEntries(Hashtable table)
        {
            AddSharedBasePayloadEntries(table);

            TableFillActions[OS_VERSION_KEY_NAME](table);
            TableFillActions[HARDWARE_VERSION_KEY_NAME](table);
            TableFillActions[COUNTRY_KEY_NAME](table);
            TableFillActions[FUE_COMPLETE_KEY_NAME](table);
            TableFillActions[LIFETIME_GAMES_KEY_NAME](table);
            TableFillActions[FACEBOOK_CONNECTED_KEY_NAME](table);
            TableFillActions[TRANSACTION_COUNT_KEY_NAME](table);
            TableFillActions[TEST_ID_KEY_NAME](table);
        }
    }
}
