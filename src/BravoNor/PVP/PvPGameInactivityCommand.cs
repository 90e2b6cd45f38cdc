using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.PVP
{
    /// <summary>
    /// Ends the match as a forfeit when the app was inactive past the threshold, but only while a
    /// game is being played.
    /// </summary>
    public class PvPGameInactivityCommand : HeroesCommand
    {
        [Inject]
        public float TimeInactive { private get; set; }
        [Inject]
        public InactiveTimeThresholdDecider TimeThresholdDecider { private get; set; }
        [Inject]
        public EndGameDueToInactivitySignal EndGameSignal { private get; set; }
        [Inject]
        public PvpMessagePoller Poller { private get; set; }
        [Inject]
        public TurnTimerStack TurnTimers { private get; set; }
        [Inject]
        public GameModel GameModel { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }

        public override void Execute()
        {
            // Connectivity is set to Inactive before the end signal is dispatched, so listeners of
            // the end-game signal already see it.
            if (ShouldStopGameDueToInactivity())
            {
                PvpModel.PlayerConnectivity = Connectivity.Inactive;
                // Timers and pending polls are stopped before dispatch so neither keeps running
                // into the ended game.
                TurnTimers.Clear();
                Poller.CancelExistingPollRequests();
                EndGameSignal.Dispatch();
            }
        }

        private bool ShouldStopGameDueToInactivity()
        {
            // Both conditions must hold; an inactive period in any state other than Playing ends
            // nothing.
            return TimeThresholdDecider.HasExceededThreshold(TimeInactive) &&
                   GameModel.GameState == GameState.Playing;
        }
    }
}
