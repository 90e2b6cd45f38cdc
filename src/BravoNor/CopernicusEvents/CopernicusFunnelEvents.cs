/*
 * Metric vocabulary: funnel step codes, currency sources and types, end-of-game states, quest,
 * launch and crafting kinds, PvP match progress steps and UI behavior values. It also declares the
 * contracts that build Hashtable payloads per CopernicusTables value and report scheduled event,
 * reward and transition data.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
	/// <summary>
	/// Funnel steps carry explicit values that rise strictly in declaration order with gaps (0, 1,
	/// 200, 300 … 4200), so a new step can take an unused number between its neighbours without
	/// renumbering others; editing an existing number changes what that step reports.
	/// </summary>
	public enum CopernicusFunnelEventsVersionThree
	{
		/// <summary>
		/// NoEventsCompleted is zero, so a default or unset funnel value reads as this member.
		/// </summary>
		NoEventsCompleted		= 0,
		GameStarts				= 1,
		AgeGatePop				= 200,
		AgeGateClose			= 300,
		ReturningPlayer			= 350,
		LoadProgress			= 360,
		LoginSuccess			= 370,
		ChooseProfile			= 380,

		FirstComicStart			= 400,
		FirstComicClose			= 500,
		PlaceFirstPeashooterHitPlay = 600,
		PlaceSecondTurnHitPlay	= 700,
		SecondComicStart		= 800,
		SecondComicClose		= 900,

		PrecisionBlast			= 950,
		Growshroom				= 1000,
		Fertilizer				= 1050,
		PlantsWin				= 1075,
		OpenPacks1				= 1100,
		TeamEditor1				= 1150,
		AddPlantCards1			= 1200,
		StartSecondLevel        = 1250,

		SuperblockExplanation	= 1300,
		Teamup					= 1350,
		OpenPacks2				= 1400,
		TeamEditor2				= 1450,
		AddPlantCards2			= 1500,
		StartThirdLevel			= 1550,

		ZombieTricks			= 1600,
		TurnExplanation			= 1650,
		HighGroundExplanation	= 1700,
		AquaticExplanation		= 1750,
		Turn5Starts				= 1800,
		OpenPacks3				= 1850,
		TeamEditor3				= 1900,
		AddPlantCards3			= 1950,

		RemovePeashooter		= 2000,
		AddPeashooter			= 2050,
		ThirdComicStart			= 2100,
		ThirdComicClose			= 2150,

		LandingScreenAppears	= 2200,
		UnlockPlantHero2		= 3200,
		UnlockZombieHq			= 3400,
		UnlockMulligan			= 3500,
		UnlockZombieHero2		= 3600,
		UnlockPlantHero3		= 3700,
		UnlockZombieHero3		= 3800,
		UsernamePrompt			= 4000,
		UsernameInput			= 4100,
		StartPvP				= 4200,
	}

	/// <summary>
	/// This and the following plain enums number from zero in declaration order; inserting a member
	/// shifts every later value.
	/// </summary>
	public enum CopernicusGameCurrencySource
	{
		PvEWin,
		PvELoss,
		PvPCasualWin,
		PvPCasualLoss,
		PvPRankedWin,
		PvPRankedLoss,
		WonGame,
		Purchase,
		OpenedPack,
		QuestComplete,
		PvpRankUp,
		PvpTierUp,
		Ea2,
		Event,
		DeckRecipe,
		BotD
	}

	public enum CopernicusGameCurrencyType
	{
		Gem,
		Sku,
		Pack,
		Card,
		Hero,
		Silver,
		Sparks,
		EventPoints,
		Currency
	}

	/// <summary>
	/// Won is zero, so an unset end-of-game state reads as Won.
	/// </summary>
	public enum CopernicusGameplayEndOfGameState
	{
		Won,
		PlayerConceded,
		Lost,
		ServerError,
		NetworkError,
		OpponentConceded,
		OpponentDisconnected,
		QuitApp,
		PlayerInactivity
	}

	public enum CopernicusQuestEventType
	{
		/// <summary>
		/// Invalid is zero, so an unset quest event type reads as Invalid.
		/// </summary>
		Invalid,
		Issued,
		Completed,
		Refreshed
	}

	public enum CopernicusSessionStartLaunchType
	{
		/// <summary>
		/// Standard is zero, so an unset launch type reads as Standard.
		/// </summary>
		Standard,
		Upgrade,
		Install,
		Foreground,
		PushNote,
		LocalNote
	}

	public enum CraftingSource
	{
		Card,
		Quest
	}

	/// <summary>
	/// Builds the shared Hashtable payload, either unqualified or for a given table.
	/// </summary>
	public interface ICopernicusBasePayloadBuilder
	{	
		Hashtable BuildBasePayload();
		Hashtable BuildBasePayloadForTable(CopernicusTables table);
	}

	/// <summary>
	/// Start, stop, pause and resume calls for game time tracking.
	/// </summary>
	public interface ICopernicusGameTimeTracker
	{
		void StartTracking();
		void StopTracking();
		void PauseTracking();
		void ResumeTracking();
	}

	/// <summary>
	/// A read-only HasBeenInitialized flag sits alongside Initialize.
	/// </summary>
	public interface ICopernicusInitializer
	{
		bool HasBeenInitialized
		{
			get;
		}

		void Initialize();
	}

	public interface IEa2GameCurrencyEventReporter
	{
		/// <summary>
		/// Takes the received ad rewards as a sequence of Rewards.
		/// </summary>
		void ReportEvent(IEnumerable<BravoNor.GameOver.Rewards> receivedAdRewards);
	}

	public interface IEa2UIBehaviorEventReporter
	{
		void ReportEvent(string actionString);
		void ResetTimeEngaged ();
	}

	/// <summary>
	/// Pairs a target table with the Hashtable of payload items for it.
	/// </summary>
	public interface IGameplayTrackerPayload
	{
		CopernicusTables Table { get; }
		Hashtable GetPayloadItems();
	} 

	public interface IPvpStarRewardsRecorder
	{
		void Record();
	}

	public interface IScheduledEventBoostTracker
	{
		/// <summary>
		/// Takes the count of colors matched for one consumed boost.
		/// </summary>
		void RecordBoostConsumed(int colorsMatched);
	}

	public interface IScheduledEventGameCurrencyEventReporter
	{
		/// <summary>
		/// amount defaults to 1, and C# takes that default from the static type at the call site,
		/// so a call through an implementing class uses that class's own default, if it declares
		/// one.
		/// </summary>
		void ReportEventCardEarned(int cardGuid, int amount = 1);
		/// <summary>
		/// Takes the purchased points as a Sku from ValidationAndParsing.
		/// </summary>
		void ReportEventPointsPurchased(ValidationAndParsing.Sku eventPointsSku);
		void ReportEventPointsEarned(int pointsEarned);
		void ReportBoostRefilledWithGems(int gemsSpent);
	}

	public interface IScheduledEventGameplayRewardsTracker
	{
		void RecordEventPointRewards(int activeEventId, int eventPointsEarned);
		void RecordCardGuidEarned(int cardGuidEarned);
	}

	public interface IScheduledEventUIBehaviorEventReporter
	{
		void ReportEvent();
	}

	/// <summary>
	/// PvP match progress steps, numbered from zero in declaration order.
	/// </summary>
	public enum PvPMatchProgressMetricsEvent
	{
		MatchMakingStart,
		MatchMakingCancel,
		MatchPollingStart,
		MatchPollingError,
		CreateChallengeStart,
		CreateChallengeError,
		MatchMade,
		MatchMakingError,
		ImHereStart,
		ImHereError,
		InitGameStart,
		InitGameError,
		PreGame,
		InGame,
		SentInvalidPlay
	}

	public enum UIBehaviorEntrySource
	{
		/// <summary>
		/// Unknown is zero, so an unset entry source reads as Unknown.
		/// </summary>
		Unknown,
		LandingScreen,
		ZombieHq,
		PlantHq,
		WinScreen,
		LossScreen,
		PostGameNextGameScreen,
		Almanac,
		HeroSelect,
		ReturningPlayer,
		Settings,
		FriendsList,
		GameCenterLogin,
		Collection,
		PvE,
		PvP,
		Store,
		PackOpening,
		BotD
	}

	public interface UIBehaviorTransitionTrackerReporterInterface
	{
		/// <summary>
		/// Both reports take a transitionId; only the end report also carries a duration.
		/// </summary>
		void ReportStartTransitionToCopernicus(string transitionId, UIBehaviorTransitionTrackerScreen fromScreen, string additionalInfo);
		void ReportEndTransitionToCopernicus(string transitionId, UIBehaviorTransitionTrackerScreen toScreen, string additionalInfo, float duration);
	}

	public enum UIBehaviorTransitionTrackerScreen
	{
		LandingScreen,
		Map,
		GameStart,
		RewardScreen,
		DeckBuilder
	}

	public enum UIBehaviorType
	{
		/// <summary>
		/// InvalidType is zero, so a default UIBehaviorType reads as InvalidType.
		/// </summary>
		InvalidType,
		GameCenter,
		FacebookLoginClick,
		FacebookLogout,
		FacebookLoginSuccess,
		StatsPage,
		TutorialSkip,
		GemStore,
		Almanac,
		Quest,
		Events,
		CardStore,
		ProfileReconClick,
		ProfileReconConfirm,
		Collection,
		TeamEditor,
		Ea2,
		Comic,
		ScheduledEvent,
		DeckRecipe,
		MiniStore,
		Inbox
	}

}
