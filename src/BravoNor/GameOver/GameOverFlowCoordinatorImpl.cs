/*
 * Runs the post-game sequence as a state machine. The sequence goes from the won/lost screen
 * through the general, star, rank-up and tier-up reward steps, narrative, final screen, holding
 * tank, sound bank swap, pack opening, hero reward choice and an interstitial, then ends in a
 * final action such as the next battle. StartGameOverFlow stores the request, starts the post-game
 * server calls and fires the first event. After that, each step either dispatches a signal for a
 * screen that later calls back into one of the public Handle or Finished methods, or fires the
 * next event itself when there is nothing to show. The request and the stored final action are the
 * state shared between steps. FinishGameOverFlow must set the final action before the hero reward
 * step picks its next screen.
 */
using strange.extensions.signal.impl;
using LanroNix.DraperClient;

using BravoNor.Common;
using BravoNor.PVP;
using BravoNor.Purchasing;
using BravoNor.Quests;
using BravoNor.DeckEditor;
using BravoNor.PackOpening;
using BravoNor.Cheats;
using BravoNor.Engine;
using BravoNor.Progression;
using BravoNor.HeroReward;
using BravoNor.PVE;
using BravoNor.Draper;
using BravoNor.Game;
using BravoNor.UI;
using BravoNor.Utilities;
using BravoNor.SettingsScreen;

namespace BravoNor.GameOver {
    public class GameOverFlowCoordinatorImpl: GameOverFlowCoordinator {
        /// <summary>
        /// Title keys for reward presentations. The rank-up and tier-up steps below pass
        /// RANK_REWARDS_TITLE and TIER_REWARDS_TITLE as TitleLocKey.
        /// </summary>
        public const string REWARDS_TITLE = "HERO_QUESTS_REWARDS_TITLE";
        public const string RANK_REWARDS_TITLE = "RANK_REWARDS_TITLE";
        public const string TIER_REWARDS_TITLE = "TIER_REWARDS_TITLE";
        public const string DAILY_BATTLE_REWARDS_TITLE = "DAILY_BATTLE_REWARDS_TITLE";
        public const string DAILY_BATTLE_CUMULATIVE_REWARDS_TITLE = "DAILY_BATTLE_CUMULATIVE_REWARDS_TITLE";

        /// <summary>
        /// Replaced with a fresh instance for each flow. All of its transitions are registered in
        /// BuildInterstitialStateMachine.
        /// </summary>
        protected GenericStateMachine<GameOverFlowState, GameOverFlowEvent> FlowStateMachine;
        /// <summary>
        /// The request for the flow in progress, which most steps read. Its
        /// ServerInteractionsComplete flag gates the move out of WaitingForServerCallsToComplete.
        /// </summary>
        protected GameOverCoordinationRequest CurrentFlowRequest;
        /// <summary>
        /// Set only by the public FinishGameOverFlow(finalAction). GetNextScreenName and the
        /// private FinishGameOverFlow read it later, so it has to be set before the hero reward
        /// step runs.
        /// </summary>
        private GameOverFlowFinalAction CurrentFinalActionType;

        public GameOverFlowCoordinatorImpl(): base() { }

        [Inject] public KeepTopHudCountsInSyncWithInventorySignal KeepTopHudCountsInSyncWithInventorySignal { private get; set; }
        [Inject] public RunPostGameServerInteractionsSignal RunPostGameServerInteractionsSignal { private get; set; }
        [Inject] public ShowGameWonLossScreenSignal ShowGameWonLossScreenSignal { private get; set; }
        [Inject] public ShowStarRewardsScreenSignal ShowStarRewardsScreenSignal { private get; set; }
        [Inject] public ShowPvpRewardFailureScreenSignal ShowPvpRewardFailureSignal { private get; set; }
        [Inject] public ShowPostGameFinalScreenSignal ShowPostGameFinalScreenSignal { private get; set; }
        [Inject] public ShowDeckEditorFtueSignal ShowDeckEditorFtueSignal { private get; set; }
        [Inject] public PlayNextBattleSignal PlayNextBattleSignal { private get; set; }
        [Inject] public PlayPveBattleAgainSignal PlayPveBattleAgainSignal { private get; set; }
        [Inject] public LoadMenuSoundBankSignal LoadMenuSoundBankSignal { private get; set; }
        [Inject] public StartNewPvpGameSignal StartNewPvpGameSignal { private get; set; }
        [Inject] public ShowPlantNarrativeMomentSignal ShowPlantNarrativeMomentSignal { private get; set; }
        [Inject] public HeroRewardChoiceUnlockedSignal HeroRewardChoiceUnlockedSignal { private get; set; }
        [Inject] public ApplyTopHudConfigSignal ApplyTopHudConfigSignal { private get; set; }
        [Inject] public CloseSettingsScreenSignal CloseSettingsScreenSignal { private get; set; }
        [Inject] public DismissCardInspectionSignal DismissCardInspectionSignal { private get; set; }
        [Inject] public WinGameWebResponseReceivedSignal WinGameWebResponseReceivedSignal { private get; set; }
        [Inject] public ShowPostGameHoldingTankSignal ShowPostGameHoldingTankSignal { private get; set; }
        [Inject] public PackOpeningFinishedSignal PackOpeningFinishedSignal { private get; set; }
        [Inject] public HeroesDraperInterstitialCoordinator HeroesDraperInterstitialCoordinator { private get; set; }

        [Inject] public ProgressionNarrativeScreenManager ProgressionNarrativeScreenManager { private get; set; }
        [Inject] public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject] public HeroRewardChoiceConfigBuilder HeroRewardChoiceConfigBuilder { private get; set; }
        [Inject] public GameConfig GameConfig { private get; set; }
        [Inject] public DebugConfig DebugConfig { private get; set; }
        [Inject] public RewardsCoordinator RewardsCoordinator { private get; set; }
        [Inject] public PvpRewardsService PvpRewardsService { private get; set; }
        [Inject] public PvpRankViewDataProvider DataProvider { private get; set; }

        [Inject] public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }

        [Inject] public InitializePackOpeningSceneFromPlayerInventorySignal InitializePackOpeningSceneFromPlayerInventorySignal { private get; set; }
        [Inject] public UnopenedPacksService UnopenedPacksService { private get; set; }

        [Inject] public UpdatePvpRankQuestCommand UpdatePvpRankQuestCommand { private get; set; }

        [Inject] public ChannelLogger ChannelLogger { private get; set; }
        [Inject] public ThrottleLookup ThrottleLookup { private get; set; }
        [Inject] public PostPveGameScreenDecider PostPveGameScreenDecider {private get; set;}
        [Inject] public MatchType MatchType { private get; set; }

        /// <summary>
        /// Builds a machine once injection is done. StartGameOverFlow replaces it for each game.
        /// </summary>
        [PostConstruct]
        public void Init() {
            BuildInterstitialStateMachine();
        }

        private void BuildInterstitialStateMachine() {
            FlowStateMachine = new GenericStateMachine<GameOverFlowState, GameOverFlowEvent> {
                ChannelLogger = ChannelLogger,
                LogChannel = "GAME"
            };

            // Each registration maps a current state and an event to a next state and an action.
            // The main path runs top to bottom. The Rewards, RankUpRewards and TierUpRewards
            // states all share RewardScreenFinished, so the same public callback advances
            // whichever reward step is current.
            FlowStateMachine.AddEventHandler(GameOverFlowState.GamePlayed, GameOverFlowEvent.GameWonLost, GameOverFlowState.GameOverScreenWonLost, () =>
                ShowGameWonOrLostScreen(CurrentFlowRequest.WonGame));
            FlowStateMachine.AddEventHandler(GameOverFlowState.GameOverScreenWonLost, GameOverFlowEvent.GameOverScreenFinishedAnimating, GameOverFlowState.Rewards, CheckForReward);
            FlowStateMachine.AddEventHandler(GameOverFlowState.Rewards, GameOverFlowEvent.RewardScreenFinished, GameOverFlowState.StarRewards, CheckForStarRewards);
            // A reward failure from the star step jumps to the failure screen and skips the
            // rank-up and tier-up steps. The failure screen's finish event rejoins the main path
            // at the narrative step.
            FlowStateMachine.AddEventHandler(GameOverFlowState.StarRewards, GameOverFlowEvent.PvpRewardFailure, GameOverFlowState.ShowingPvpRewardFailureScreen, ShowPvpRewardFailure);
            FlowStateMachine.AddEventHandler(GameOverFlowState.StarRewards, GameOverFlowEvent.StarScreenFinished, GameOverFlowState.RankUpRewards, CheckForRankUpRewards);
            FlowStateMachine.AddEventHandler(GameOverFlowState.RankUpRewards, GameOverFlowEvent.RewardScreenFinished, GameOverFlowState.TierUpRewards, CheckForTierUpRewards);
            FlowStateMachine.AddEventHandler(GameOverFlowState.TierUpRewards, GameOverFlowEvent.RewardScreenFinished, GameOverFlowState.PostGameNarrative, CheckForPostGameNarrative);
            FlowStateMachine.AddEventHandler(GameOverFlowState.ShowingPvpRewardFailureScreen, GameOverFlowEvent.PvpRewardFailureScreenFinished, GameOverFlowState.PostGameNarrative, CheckForPostGameNarrative);
            FlowStateMachine.AddEventHandler(GameOverFlowState.PostGameNarrative, GameOverFlowEvent.NarrativeComplete, GameOverFlowState.FinalScreen, ShowPostGameFinalScreen);
            FlowStateMachine.AddEventHandler(GameOverFlowState.FinalScreen, GameOverFlowEvent.FinishGameOverFlowCalled, GameOverFlowState.LoadingEmptyScreen, ShowPostGameHoldingTank);
            // Entering SwappingSoundBanks only starts loading the menu sound bank. The flow stays
            // here until SoundBanksSwapped fires DoneSwappingSoundBanks.
            FlowStateMachine.AddEventHandler(GameOverFlowState.LoadingEmptyScreen, GameOverFlowEvent.EmptyScreenLoaded, GameOverFlowState.SwappingSoundBanks, () => LoadMenuSoundBankSignal.Dispatch());
            FlowStateMachine.AddEventHandler(GameOverFlowState.SwappingSoundBanks, GameOverFlowEvent.DoneSwappingSoundBanks, GameOverFlowState.RewardPackOpening, ShowRewardPackOpening);
            FlowStateMachine.AddEventHandler(GameOverFlowState.RewardPackOpening, GameOverFlowEvent.RewardPackOpeningDone, GameOverFlowState.ShowingHeroRewardScreen, ShowHeroRewardScreen);
            // CheckForServerCallsCompletion runs on entry here and again from
            // HandleServerInteractionsComplete. Whichever happens last, reaching this state or the
            // server calls finishing, fires ServerCallsCompleted.
            FlowStateMachine.AddEventHandler(GameOverFlowState.ShowingHeroRewardScreen, GameOverFlowEvent.HeroRewardScreenShowed, GameOverFlowState.WaitingForServerCallsToComplete, CheckForServerCallsCompletion);
            FlowStateMachine.AddEventHandler(GameOverFlowState.WaitingForServerCallsToComplete, GameOverFlowEvent.ServerCallsCompleted, GameOverFlowState.DraperInterstitial, EnableTopHudInventorySyncAndShowDraperInterstitial);
            FlowStateMachine.AddEventHandler(GameOverFlowState.DraperInterstitial, GameOverFlowEvent.InterstitialDone, GameOverFlowState.AllDone, FinishGameOverFlow);
            // The interstitial can end in three ways: directly, by starting a one-click purchase,
            // or by showing another screen. The last two do nothing on entry and wait for their
            // own finish event before reaching AllDone.
            FlowStateMachine.AddEventHandler(GameOverFlowState.DraperInterstitial, GameOverFlowEvent.OneClickPurchaseFlowStarted, GameOverFlowState.OneClickPurchaseFlow, () => { });
            FlowStateMachine.AddEventHandler(GameOverFlowState.OneClickPurchaseFlow, GameOverFlowEvent.OneClickPurchaseFlowFinished, GameOverFlowState.AllDone, FinishGameOverFlow);
            FlowStateMachine.AddEventHandler(GameOverFlowState.DraperInterstitial, GameOverFlowEvent.ShowScreen, GameOverFlowState.ScreenShown, () => { });
            FlowStateMachine.AddEventHandler(GameOverFlowState.ScreenShown, GameOverFlowEvent.ScreenClosed, GameOverFlowState.AllDone, FinishGameOverFlow);
        }

        /// <summary>
        /// Tier-up step: shows a gem reward screen when ranked rewards apply and the service holds
        /// tier-up rewards; otherwise it advances at once. Both branches end in
        /// RewardScreenFinished, which moves on to the narrative step. The debug flag replaces the
        /// service's tier-up rewards with 12 gems, but they are still only shown when
        /// ShouldShowRankedPvpRewards holds.
        /// </summary>
        private void CheckForTierUpRewards() {
            if (DebugConfig.UseFakeTierUpRewards) {
                PvpRewardsService.TierUpRewards = new Rewards {
                    Gems = 12
                };
            }

            if (HasPvpTierUpRewards()) {
                RewardPresentation tierUpRewardPresentation = CreatePvpRewardPresentation(PvpRewardsService.TierUpRewards, TIER_REWARDS_TITLE);
                RewardsCoordinator.Start(tierUpRewardPresentation, RewardScreenFinished);
            } else {
                RewardScreenFinished();
            }
        }

        /// <summary>
        /// Copies only the gem count and the title. No other reward fields are carried into the
        /// presentation.
        /// </summary>
        private RewardPresentation CreatePvpRewardPresentation(Rewards rewards, string titleLocKey) {
            return new RewardPresentation {
                Gems = rewards.Gems,
                TitleLocKey = titleLocKey
            };
        }


        private bool HasPvpTierUpRewards() {
            return ShouldShowRankedPvpRewards() && PvpRewardsService.TierUpRewards != null;
        }

        private bool ShouldShowRankedPvpRewards() {
            // True when the debug flag forces it, or for a ranked PvP game. For example, a PvE
            // game or a Challenge-mode PvP game gives false unless the flag forces it.
            return DebugConfig.ForceRankedPvpRewardsMoments || (!CurrentFlowRequest.WasPveGame && CurrentFlowRequest.PvpMode == PvpMode.Ranked);
        }

        /// <summary>
        /// Rank-up step, built like the tier-up step: a 7-gem debug override, then either a gem
        /// reward screen or an immediate RewardScreenFinished, which leads to the tier-up step.
        /// </summary>
        private void CheckForRankUpRewards() {
            if (DebugConfig.UseFakeRankUpRewards) {
                PvpRewardsService.RankUpRewards = new Rewards {
                    Gems = 7
                };
            }

            if (HasPvpRankUpRewards()) {
                RewardPresentation rankUpRewardPresentation = CreatePvpRewardPresentation(PvpRewardsService.RankUpRewards, RANK_REWARDS_TITLE);
                RewardsCoordinator.Start(rankUpRewardPresentation, RewardScreenFinished);
            } else {
                RewardScreenFinished();
            }
        }

        private bool HasPvpRankUpRewards() {
            return ShouldShowRankedPvpRewards() && PvpRewardsService.RankUpRewards != null;
        }

        /// <summary>
        /// Entry to the star step. While ranked rewards are still pending from the server, it waits
        /// for the win-game response before deciding; otherwise it decides now.
        /// </summary>
        private void CheckForStarRewards() {
            if (PvpRewardsService.IsPendingRankedPvpRewards()) {
                WinGameWebResponseReceivedSignal.AddListener(StartStarRewardsCallbackWrapper);
            } else {
                StartStarRewards();
            }
        }

        /// <summary>
        /// Removes itself first so that a later response cannot restart the star step. The success
        /// flag is ignored; StartStarRewards reads the service state to choose the failure path.
        /// </summary>
        private void StartStarRewardsCallbackWrapper(bool requestSucceeded) {
            WinGameWebResponseReceivedSignal.RemoveListener(StartStarRewardsCallbackWrapper);
            StartStarRewards();
        }

        private void StartStarRewards() {
            // The failure check comes before the rank profiles are read, so an error state leads
            // to the failure screen instead of stars. A rank-up updates quest progress with the
            // new rank even when no star screen follows. With nonzero StarsToGain the flow stays
            // in the star step until HandleStarRewardsScreenFinished is called. Non-ranked games
            // and zero stars advance immediately.
            if (ShouldShowRankedPvpRewards()) {
                if (ShouldShowPvpRewardFailure()) {
                    FlowStateMachine.Event(GameOverFlowEvent.PvpRewardFailure);
                    return;
                }

                PvpRankProfileData currentRankProfile = DataProvider.GetCurrentProfileData();
                PvpRankProfileData previousRankProfile = DataProvider.GetPreviousProfileData();
                StarRewardsCalculator starRewardsCalculator = new StarRewardsCalculator(currentRankProfile, previousRankProfile);
                if (starRewardsCalculator.WillRankUp) {
                    UpdatePvpRankQuestCommand.UpdateGameOverQuestProgress(currentRankProfile.CurrentRank);
                }
                if (starRewardsCalculator.StarsToGain != 0) {
                    ShowStarRewardsScreenSignal.Dispatch();
                    return;
                }
            }
            HandleStarRewardsScreenFinished();
        }

        private bool ShouldShowPvpRewardFailure() {
            // Failure is reported only when the server-authoritative PvP toggle is on and the
            // service is in its error state. With the toggle off, an error state takes the normal
            // star path.
            bool isThrottleEnabled = ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.ServerAuthoritativePvp);
            return isThrottleEnabled && PvpRewardsState.Error == PvpRewardsService.State;
        }

        private void ShowPvpRewardFailure() {
            ShowPvpRewardFailureSignal.Dispatch();
        }

        public void HandleStarRewardsScreenFinished() {
            FlowStateMachine.Event(GameOverFlowEvent.StarScreenFinished);
        }

        public void HandlePvpRewardFailureScreenFinished() {
            FlowStateMachine.Event(GameOverFlowEvent.PvpRewardFailureScreenFinished);
        }

        private void ShowGameWonOrLostScreen(bool won) {
            ApplyTopHudConfigSignal.Dispatch(TopHudConfig.HiddenConfig);
            ShowGameWonLossScreenSignal.Dispatch(CurrentFlowRequest.PlayedAs, won);
        }

        /// <summary>
        /// Entry point for each game. It closes the settings and card inspection overlays, then
        /// rebuilds the machine so that no state from a previous game carries over. The request is
        /// stored before the server calls start, because their completion callback writes to it,
        /// and before the first event, whose action reads WonGame.
        /// </summary>
        public void StartGameOverFlow(GameOverCoordinationRequest request) {
            CloseSettingsScreenSignal.Dispatch();
            DismissCardInspectionSignal.Dispatch();

            BuildInterstitialStateMachine();
            CurrentFlowRequest = request;
            RunPostGameServerInteractionsSignal.Dispatch(HandleServerInteractionsComplete);
            FlowStateMachine.Event(GameOverFlowEvent.GameWonLost);
        }


        /// <summary>
        /// Completion callback for the post-game server calls. Except for FTUE games, it loads the
        /// interstitial here so that ShowDraperInterstitial can show it later if it is ready. It
        /// then records completion and fires ServerCallsCompleted, an event whose only transition
        /// is out of WaitingForServerCallsToComplete.
        /// </summary>
        private void HandleServerInteractionsComplete() {
            if (!WasFtueGame()) {
                HeroesDraperInterstitialCoordinator.Load(GetAppropriatePostGameInterstitialName());
            }

            CurrentFlowRequest.ServerInteractionsComplete = true;
            CheckForServerCallsCompletion();
        }

        public void GameOverScreenFinishedAnimating() {
            FlowStateMachine.Event(GameOverFlowEvent.GameOverScreenFinishedAnimating);
        }

        public void RewardScreenFinished() {
            FlowStateMachine.Event(GameOverFlowEvent.RewardScreenFinished);
        }

        public void HandleOneClickPurchaseFlowStarted() {
            FlowStateMachine.Event(GameOverFlowEvent.OneClickPurchaseFlowStarted);
        }

        public void HandleOneClickPurchaseFlowFinished() {
            FlowStateMachine.Event(GameOverFlowEvent.OneClickPurchaseFlowFinished);
        }

        public void HandlePackOpeningFinished() {
            FlowStateMachine.Event(GameOverFlowEvent.OneClickPurchaseFlowFinished);
        }

        public void HandleExtraScreenShown() {
            FlowStateMachine.Event(GameOverFlowEvent.ShowScreen);
        }

        public void HandleExtraScreenClosed() {
            FlowStateMachine.Event(GameOverFlowEvent.ScreenClosed);
        }

        /// <summary>
        /// Public overload: stores the chosen action and moves from FinalScreen to the holding
        /// tank. The private FinishGameOverFlow carries out the action much later, when the flow
        /// reaches AllDone.
        /// </summary>
        public void FinishGameOverFlow(GameOverFlowFinalAction finalAction) {
            CurrentFinalActionType = finalAction;
            FlowStateMachine.Event(GameOverFlowEvent.FinishGameOverFlowCalled);
        }

        public void SoundBanksSwapped() {
            FlowStateMachine.Event(GameOverFlowEvent.DoneSwappingSoundBanks);
        }

        /// <summary>
        /// General rewards step. The debug amount adds gems to the GeneralGameRewards presentation,
        /// creating it if it is missing; for example, 5 gems plus a fake 10 gives 15. The sequencer
        /// then orders the presentations for display, and RewardScreenFinished moves on to the star
        /// step.
        /// </summary>
        private void CheckForReward() {
            if (DebugConfig.FakeGemRewardAmount > 0) {
                RewardPresentation modifiedPresentation = CurrentFlowRequest.RewardPresentations.GetOrCreatePresentation(RewardPresentationStep.GeneralGameRewards);
                modifiedPresentation.Gems += DebugConfig.FakeGemRewardAmount;
            }

            var presentations = SequenceRewardPresentations(CurrentFlowRequest.RewardPresentations);
            RewardsCoordinator.Start(presentations, RewardScreenFinished);
        }

        private System.Collections.Generic.List<RewardPresentation> SequenceRewardPresentations(RewardPresentations rewardPresentations) {
            return GameOverRewardPresentationSequencer.GetSequencedPresentations(rewardPresentations);
        }

        /// <summary>
        /// Picks the final action from the kind of game and passes it to the public
        /// FinishGameOverFlow.
        /// </summary>
        public void HandleQuestRollupDone() {
            FinishGameOverFlow(DecidePostQuestRollupAction());
        }

        /// <summary>
        /// PvE: a win gives NextBattle and a loss gives PlayAgain. PvP: Ranked and Challenge give
        /// StartNewPvpGame, and any other mode gives ReturnToHq.
        /// </summary>
        private GameOverFlowFinalAction DecidePostQuestRollupAction() {
            if (CurrentFlowRequest.WasPveGame) {
                return CurrentFlowRequest.WonGame ? GameOverFlowFinalAction.NextBattle : GameOverFlowFinalAction.PlayAgain;
            }

            switch (CurrentFlowRequest.PvpMode) {
            case PvpMode.Ranked:
            case PvpMode.Challenge:
                return GameOverFlowFinalAction.StartNewPvpGame;
            default:
                return GameOverFlowFinalAction.ReturnToHq;
            }
        }

        public GameOverCoordinationRequest GetRequest() {
            return CurrentFlowRequest;
        }

        /// <summary>
        /// PvE daily battles and other PvE games each load their own interstitial name, and every
        /// PvP game shares one.
        /// </summary>
        private string GetAppropriatePostGameInterstitialName() {
            if (CurrentFlowRequest.WasPveGame) {
                return MatchType.GetPveMode() == PveMode.DailyBattle ? "POSTBotD" : "postGameInterstitial";
            }

            return "GameEnd_PvP";
        }

        /// <summary>
        /// Turns top HUD syncing with the inventory back on only after the server calls are done,
        /// and before the interstitial is shown.
        /// </summary>
        private void EnableTopHudInventorySyncAndShowDraperInterstitial() {
            KeepTopHudCountsInSyncWithInventorySignal.Dispatch(true);
            ShowDraperInterstitial();
        }

        private void ShowDraperInterstitial() {
            if (WasFtueGame()) {
                // Trigger interstitial done event, which will trigger FinishGameOverFlow,
                // and do the "game is over" visuals but not the interstitial visuals.
                // FTUE games should not ever show the interstitial screen.
                FlowStateMachine.Event(GameOverFlowEvent.InterstitialDone);
                return;
            }

            // The completion callback ends the interstitial step whether or not the interstitial
            // was clicked.
            HeroesDraperInterstitialCoordinator.ShowIfReady(HandleDraperInterstitialComplete);
        }

        private void HandleDraperInterstitialComplete(bool wasClicked) {
            FlowStateMachine.Event(GameOverFlowEvent.InterstitialDone);
        }

        private void CheckForPostGameNarrative() {
            if (ShouldShowNarrative()) {
                ShowPostGameNarrative();
            } else {
                HandleNarrativeComplete();
            }
        }

        /// <summary>
        /// Narrative is shown only after a win, and never for FTUE games.
        /// </summary>
        private bool ShouldShowNarrative() {
            return CurrentFlowRequest.WonGame && !WasFtueGame();
        }

        private void ShowPostGameNarrative() {
            // HandleNarrativeComplete is the callback, so both branches of
            // CheckForPostGameNarrative end in NarrativeComplete and the final screen.
            ProgressionNarrativeScreenManager.ShowPostGameNarrative(GameConfig.ProgressionNode, CurrentFlowRequest.NodeConfig, HandleNarrativeComplete);
        }

        /// <summary>
        /// A game counts as FTUE only when it is PvE; for a PvP request, PveMode is not consulted.
        /// </summary>
        private bool WasFtueGame() {
            return CurrentFlowRequest.WasPveGame && CurrentFlowRequest.PveMode == PveMode.FTUE;
        }

        public void HandleNarrativeComplete() {
            FlowStateMachine.Event(GameOverFlowEvent.NarrativeComplete);
        }

        /// <summary>
        /// The holding-tank screen reports back through this callback, which fires
        /// EmptyScreenLoaded and so starts the sound bank swap.
        /// </summary>
        private void ShowPostGameHoldingTank() {
            ShowPostGameHoldingTankSignal.Dispatch(() => {
                FlowStateMachine.Event(GameOverFlowEvent.EmptyScreenLoaded);
            });
        }

        private void ShowPostGameFinalScreen() {
            ShowPostGameFinalScreenSignal.Dispatch(CurrentFlowRequest.WonGame);
        }

        /// <summary>
        /// AddOnce ties the listener to a single pack-opening finish. The overload below that takes
        /// a config adapts that signal's argument to HandlePacksSeen.
        /// </summary>
        private void ShowRewardPackOpening() {
            if (HasRewardPacksToOpen()) {
                PackOpeningFinishedSignal.AddOnce(HandlePacksSeen);
                InitializePackOpeningSceneFromPlayerInventorySignal.Dispatch(new InitializePackOpeningSceneFromPlayerInventoryConfig {
                    ShowAsOverlay = true
                });
            } else {
                HandlePacksSeen();
            }
        }

        /// <summary>
        /// The scene opens only when the inventory has unopened packs and this game awarded a pack,
        /// either through a completed quest or through any reward presentation. Unopened packs on
        /// their own do not trigger it.
        /// </summary>
        private bool HasRewardPacksToOpen() {
            if (!UnopenedPacksService.HasPacksToOpen()) {
                return false;
            }
            
            var questPackRewards = GameOverQuestProgressModel.FindPackRewardsFromCompletedQuests();
            if (questPackRewards.Count > 0) {
                return true;
            }

            foreach (var presentation in CurrentFlowRequest.RewardPresentations.Presentations.Values) {
                if (presentation.HasPack()) {
                    return true;
                }
            }

            return false;
        }

        private void HandlePacksSeen(PackOpeningScreenConfig packOpeningScreenConfig) {
            HandlePacksSeen();
        }

        private void HandlePacksSeen() {
            FlowStateMachine.Event(GameOverFlowEvent.RewardPackOpeningDone);
        }

        /// <summary>
        /// A null config means there is no hero choice to show, so the step ends at once. Otherwise
        /// the choice screen is given the screen to go to afterwards, which is derived from the
        /// final action already stored.
        /// </summary>
        private void ShowHeroRewardScreen() {
            HeroRewardChoiceConfigBuilder.FixHeroUnlockUserTags();
            HeroRewardChoiceConfig heroRewardChoiceConfig = HeroRewardChoiceConfigBuilder.BuildChoiceConfigForCurrentState();
            if (heroRewardChoiceConfig == null) {
                HeroRewardScreenShowed();
                return;
            }

            HeroRewardChoiceUnlockedSignal.Dispatch(heroRewardChoiceConfig, GetNextScreenName());
        }

        private void CheckForServerCallsCompletion() {
            if (CurrentFlowRequest.ServerInteractionsComplete) {
                FlowStateMachine.Event(GameOverFlowEvent.ServerCallsCompleted);
            }
        }

        /// <summary>
        /// Defaults to LandingScreen. NextBattle asks PostPveGameScreenDecider. PlayAgain also asks
        /// it, except during FTUE progression, where it keeps LandingScreen. StartNewPvpGame goes
        /// to PvpModeSelect.
        /// </summary>
        private string GetNextScreenName() {
            string nextScreenName = "LandingScreen";
            switch (CurrentFinalActionType) {
                case GameOverFlowFinalAction.NextBattle:
                    nextScreenName = PostPveGameScreenDecider.GetScreenName();
                    break;
                case GameOverFlowFinalAction.PlayAgain:
                    if (!ProgressionUtility.InFtueProgression()) {
                        nextScreenName = PostPveGameScreenDecider.GetScreenName();
                    }
                    break;
                case GameOverFlowFinalAction.StartNewPvpGame:
                    nextScreenName = "PvpModeSelect";
                    break;
                default:
                    nextScreenName = "LandingScreen";
                    break;
            }

            return nextScreenName;
        }

        public void HeroRewardScreenShowed() {
            FlowStateMachine.Event(GameOverFlowEvent.HeroRewardScreenShowed);
        }

        /// <summary>
        /// Runs on reaching AllDone and dispatches the signal for the stored action.
        /// DecidePostQuestRollupAction never chooses ShowDeckBuilderFtue, so that action only
        /// arrives through a direct FinishGameOverFlow call. An action without a case throws.
        /// </summary>
        private void FinishGameOverFlow() {
            switch (CurrentFinalActionType) {
            case GameOverFlowFinalAction.ReturnToHq:
                ShowPlantNarrativeMomentSignal.Dispatch();
                break;
            case GameOverFlowFinalAction.NextBattle:
                PlayNextBattleSignal.Dispatch();
                break;
            case GameOverFlowFinalAction.PlayAgain:
                PlayPveBattleAgainSignal.Dispatch();
                break;
            case GameOverFlowFinalAction.StartNewPvpGame:
                StartNewPvpGameSignal.Dispatch();
                break;
            case GameOverFlowFinalAction.ShowDeckBuilderFtue:
                ShowDeckEditorFtueSignal.Dispatch(ProgressionUtility.GetPlantFtueProgress());
                break;
            default:
                throw new System.NotSupportedException("FinishGameOverFlow was called without an action");
            }
        }
    }

}
