/*
 * Ends a match by building one GameOverCoordinationRequest from the injected game, match,
 * progression, event and daily battle models. It then generates rewards, reports them to
 * Copernicus tracking, persists them and hands the request to GameOverFlowCoordinator. The
 * abstract base runs the whole sequence in Execute. The three concrete commands differ only in the
 * two flags they return, so won, lost and conceded games share one path.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Core.Utilities;
using BravoNor.DailyBattle;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using BravoNor.Progression;
using BravoNor.PVE;
using BravoNor.ScheduledEvents;
using BravoNor.UI;

namespace BravoNor.GameOver
{
    public abstract class StartGameOverFlowCommand : HeroesCommand
    {
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        [Inject]
        public PvEProgressTracker PvEProgressTracker { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber CurrentNodeConfigGrabber { private get; set; }

        [Inject]
        public GameOverRewardsGenerator GameOverRewardsGenerator { private get; set; }

        [Inject]
        public GameOverRewardsPersister GameOverRewardsPersister { private get; set; }

        [Inject]
        public ScheduledEventsSnapshotModel ScheduledEventsSnapshotModel { private get; set; }

        [Inject]
        public SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }

        [Inject]
        public KeepTopHudCountsInSyncWithInventorySignal KeepTopHudCountsInSyncWithInventorySignal { private get; set; }

        [Inject]
        public IScheduledEventGameplayRewardsTracker ScheduledEventGameplayRewardsTracker { private get; set; }

        [Inject]
        public EndCopernicusGameplayTrackingSignal EndCopernicusGameplayTrackingSignal { private get; set; }

        [Inject]
        public DailyBattleSnapshotModel DailyBattleSnapshotModel { private get; set; }

        [Inject]
        public GameOverRewardsTrackerPayloadHolder GameOverRewardsTrackerPayloadHolder { private get; set; }

        protected StartGameOverFlowCommand()
        {
        }

        protected abstract bool WasGameWon();

        protected abstract bool WasGameConcededByLocalPlayer();

        public override void Execute()
        {
            KeepTopHudCountsInSyncWithInventorySignal.Dispatch(false);
            // The payload is cleared first, so the currency events later read by
            // SendCopernicusGameCurrencyEventForTrackedEndGameRewards belong to this game and not
            // to one whose payload was still held.
            GameOverRewardsTrackerPayloadHolder.ClearPayload();
            // This value is computed before the request so the initializer can use it. It is false
            // for every PvP game and every loss.
            bool wasFirstWinForNode = WasFirstWinForPvENode();
            // PveMode and PvpMode are both filled whatever the match type. WasPveGame, the
            // negation of IsPvp, says which of them applies.
            var gameOverCoordinationRequest = new GameOverCoordinationRequest
            {
                WonGame = WasGameWon(),
                LocalPlayerConcededGame = WasGameConcededByLocalPlayer(),
                PlayedAs = GameModel.IsLocalPlayerPlants() ? FactionType.Plants : FactionType.Zombies,
                LocalPlayerHeroId = GameConfig.PlayerSelectionData.HeroId,
                WasPveGame = !MatchType.IsPvp(),
                PveMode = MatchType.GetPveMode(),
                PvpMode = PvpModel.Mode,
                FirstWinForNode = wasFirstWinForNode,
                NodeConfig = CurrentNodeConfigGrabber.GrabCurrentConfig(),
                ProgressionNode = GameConfig.ProgressionNode,
                ActiveEventId = ScheduledEventsSnapshotModel.LockedEventIdForCurrentGame,
                DailyBattleCycleId = DailyBattleSnapshotModel.CycleId,
                DailyBattleDayIndex = DailyBattleSnapshotModel.BattleIndex
            };
            // The generator receives the request before RewardPresentations is set. The next line
            // fills that field from the generator's result, so the coordinator gets both the game
            // facts and what to show.
            GeneratedGameOverRewards generatedRewards = GameOverRewardsGenerator.GenerateRewards(gameOverCoordinationRequest);
            gameOverCoordinationRequest.RewardPresentations = generatedRewards.RewardPresentations;

            // Reporting and Persist both run before StartGameOverFlow, so the flow begins only
            // after these calls have returned.
            ReportRewardsToCopernicus(gameOverCoordinationRequest, generatedRewards.Rewards);

            GameOverRewardsPersister.Persist(gameOverCoordinationRequest, generatedRewards.Rewards);

            EndCopernicusGameplayTrackingSignal.Dispatch();

            // For example, a PvE game with PveMode.FTUE completes the PlantsWin funnel event,
            // while any PvP game skips it because WasPveGame is false.
            if (gameOverCoordinationRequest.WasPveGame && gameOverCoordinationRequest.PveMode == PveMode.FTUE)
            {
                FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.PlantsWin);
            }

            GameOverFlowCoordinator.StartGameOverFlow(gameOverCoordinationRequest);
        }

        /// <summary>
        /// Sends the tracked currency events from the payload holder, then records event points.
        /// The rewards argument is used only for TotalEventPoints, and the request only for
        /// ActiveEventId.
        /// </summary>
        private void ReportRewardsToCopernicus(GameOverCoordinationRequest request, Rewards rewards)
        {
            SendCopernicusGameCurrencyEventForTrackedEndGameRewards();
            ScheduledEventGameplayRewardsTracker.RecordEventPointRewards(request.ActiveEventId, rewards.TotalEventPoints);
        }

        private void SendCopernicusGameCurrencyEventForTrackedEndGameRewards()
        {
            GameOverRewardsTrackerPayload payload = GameOverRewardsTrackerPayloadHolder.Payload;
            foreach (CopernicusGameCurrencyEvent copernicusGameCurrencyEvent in payload.TrackedGameCurrencyEvents)
            {
                SendCopernicusGameCurrencyEventSignal.Dispatch(copernicusGameCurrencyEvent);
            }
        }

        private bool WasFirstWinForPvENode()
        {
            // This counts as a first win only for a PvE win where the tracker holds exactly one
            // win for this progression id and node index. For example, a stored count of 0 or 2
            // gives false.
            return WasGameWon() && !MatchType.IsPvp() && PvEProgressTracker.GetWins(GameConfig.ProgressionNode.ProgressionId, GameConfig.ProgressionNode.NodeIndex) == 1;
        }
    }

    /// <summary>
    /// A loss that was not conceded: both flags are false.
    /// </summary>
    public class StartGameOverLostFlowCommand : StartGameOverFlowCommand
    {
        public StartGameOverLostFlowCommand()
        {
        }

        protected override bool WasGameWon()
        {
            return false;
        }

        protected override bool WasGameConcededByLocalPlayer()
        {
            return false;
        }
    }

    public class StartGameOverWonFlowCommand : StartGameOverFlowCommand
    {
        public StartGameOverWonFlowCommand()
        {
        }

        protected override bool WasGameWon()
        {
            return true;
        }

        protected override bool WasGameConcededByLocalPlayer()
        {
            return false;
        }
    }

    /// <summary>
    /// A concession reports the game as lost as well as conceded, so it takes the same reward path
    /// as a loss with the extra flag set.
    /// </summary>
    public class StartGameOverConceededFlowCommand : StartGameOverFlowCommand
    {
        public StartGameOverConceededFlowCommand()
        {
        }

        protected override bool WasGameWon()
        {
            return false;
        }

        protected override bool WasGameConcededByLocalPlayer()
        {
            return true;
        }
    }
}
