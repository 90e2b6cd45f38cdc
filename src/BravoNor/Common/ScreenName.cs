/*
 * String names for screens, passed where ScreenLoader methods take a screen name. They are const,
 * so the C# compiler inlines each value into every caller, and a changed value only takes effect
 * in assemblies that are recompiled. The values are all distinct, and most equal the constant name
 * in PascalCase; the ones that do not are marked below, because searches by string must use the
 * value.
 */
namespace BravoNor.Common
{
	public static class ScreenName
	{
		public const string NETWORK_REQUEST_SPINNER = "NetworkRequestSpinner";
		public const string PROLOGUE_NARRATIVE = "PrologueNarrative";
		public const string BACKGROUND = "Background";
		public const string LANDING_SCREEN = "LandingScreen";
		public const string PLANT_PROGRESSION = "PlantProgression";
		public const string ZOMBIE_PROGRESSION = "ZombieProgression";
		public const string DAILY_BATTLE = "DailyBattle";
		public const string GAME = "Game";
		public const string SPLASH = "Splash";
		/// <summary>
		/// The value is PostGameNextGameScreen, not PostGameScreen.
		/// </summary>
		public const string POST_GAME_SCREEN = "PostGameNextGameScreen";
		public const string PVP_FACTION_SELECT = "PvpFactionSelect";
		public const string PVP_MODE_SELECT = "PvpModeSelect";
		public const string PVP_INTRO = "PvpIntro";
		public const string PERSISTENT_STORE = "PersistentStore";
		public const string OUT_OF_CURRENCY_STORE = "OutOfCurrencyStore";
		public const string MINI_STORE = "MiniStore";
		public const string PURCHASE_OVERLAY = "PurchaseOverlay";
		public const string HERO_REWARD_CHOICE = "HeroRewardChoiceScreen";
		/// <summary>
		/// The value is HeroRewardSelectedNarrativeScreen, which contains Selected and Screen,
		/// words the constant name lacks.
		/// </summary>
		public const string HERO_REWARD_NARRATIVE = "HeroRewardSelectedNarrativeScreen";
		public const string PLANT_HQ_UNLOCK_NARRATIVE = "PlantHqUnlockNarrative";
		/// <summary>
		/// The value starts with uppercase PVE here, while the PvP names use Pvp, so any exact
		/// string match must keep that casing.
		/// </summary>
		public const string PVE_YOU_WON = "PVEYouWon";
		public const string PVE_YOU_LOST = "PVEYouLost";
		public const string GENERIC_MSG_BOX = "GenericMessageBox";
		public const string GENERIC_ERROR_MSG_BOX = "GenericErrorMsgBox";
		public const string LANDING_SCREEN_STORE_TUTORIAL = "LandingScreenStoreTutorial";
		public const string CARD_INSPECTION_OVERLAY = "CardInspectionOverlay";
		public const string SINGLE_CARD_REWARD_SCREEN = "SingleCardRewardScreen";
        public const string CARD_REWARD_CHOICE = "CardRewardChoiceScreen";
		public const string GAME_OVER_REWARDS = "GameOverRewards";
		public const string STAR_REWARDS = "StarRewards";
		/// <summary>
		/// The value is EarnedAllSilver, without Notice.
		/// </summary>
		public const string EARNED_ALL_SILVER_NOTICE = "EarnedAllSilver";
		public const string SETTINGS_SCREEN = "SettingsScreen";
		public const string CARD_COLOR_DESCRIPTION_SCREEN = "CardColorDescriptionScreen";
		public const string PROGRESSION_NARRATIVE = "ProgressionNarrative";
		public const string DECK_EDITOR = "DeckEditor";
		public const string COLLECTION_SCREEN = "CollectionScreen";
		public const string SELECT_HERO_FOR_NEW_DECK = "SelectHeroForNewDeck";
		public const string SUPERPOWER_STACK = "SuperpowerStack";
		public const string DECK_SELECTOR_SCREEN = "DeckSelectorScreen";
		/// <summary>
		/// The constant ends in PREFAB, but the value ends in Screen: FeatureUnlockToastScreen.
		/// </summary>
		public const string FEATURE_UNLOCK_TOAST_PREFAB = "FeatureUnlockToastScreen";
		public const string GAME_OVER_PACK_REWARDS = "GameOverPackRewards";
		public const string PACK_OPENING_SCREEN = "PackOpeningScreen";
		public const string PACK_PREVIEW_SCREEN = "PackPreviewScreen";
		/// <summary>
		/// The value is DeleteConfirmScreen, without Deck.
		/// </summary>
		public const string DELETE_DECK_CONFIRM_SCREEN = "DeleteConfirmScreen";
		/// <summary>
		/// The value is ZombieHqUnlockNarrative, which adds Unlock to the constant name.
		/// </summary>
		public const string ZOMBIE_HQ_NARRATIVE = "ZombieHqUnlockNarrative";
		public const string CHALLENGE_HOLDING_TANK = "ChallengeHoldingTank";
		public const string INITIAL_LOGIN_PROMPT = "InitialLoginPrompt";
		public const string ONLINE_REQUIRED_FOR_IDENTITY = "OnlineRequiredForIdentity";
		public const string QUEST_POPUPS = "QuestPopupsScreen";
		public const string QUEST_ROLLUP = "QuestRollupScreen";
		public const string POST_GAME_HOLDING_TANK = "PostGameHoldingTank";
		public const string RECYCLE_EXTRA_CARDS_PROMPT = "RecycleExtraCardsPrompt";
		/// <summary>
		/// The value is just Tutorial, without Scrim.
		/// </summary>
		public const string TUTORIAL_SCRIM = "Tutorial";
		public const string SCHEDULED_EVENT_HUB = "ScheduledEventHub";
		public const string SCHEDULED_EVENT_INFO = "ScheduledEventInfo";
		public const string UPLOAD_LOG = "UploadLog";
		/// <summary>
		/// The value is EALinkUpsellScreen, which adds Screen to the constant name.
		/// </summary>
		public const string EA_LINK_UPSELL = "EALinkUpsellScreen";
		public const string RECIPE_INFO = "RecipeInfoScreen";
		public const string RECIPE_WARNING = "RecipeWarningScreen";
		public const string HERO_INSPECTION = "HeroInspection";
	}
}
