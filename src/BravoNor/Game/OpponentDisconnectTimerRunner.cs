/*
 * Runs the wait-for-opponent timer. StartTimer deletes any previous timer and creates a new one
 * lasting the configured TimeToWaitForOpponent, starts it, and then announces the start through
 * the start signal. When the timer completes, the PVP state machine receives
 * WaitForOpponentDelayComplete. StopTimer deletes the current timer.
 */
namespace BravoNor.Game
{
    public class OpponentDisconnectTimerRunner
    {
        [Inject]
        public OpponentDisconnectTimerStartSignal TimerStartSignal { private get; set;}
        [Inject]
        public TurnTimerFactory TurnTimerFactory { private get; set;}
        [Inject]
        public PvpStateMachine StateMachine { private get; set; }
        [Inject]
        public TurnTimerConfigService TurnTimerConfigService { private get; set;}

        private TurnTimer CurrentTimer;

        public void StartTimer()
        {
            // Deleting any previous timer first leaves only the newest timer driven by this
            // runner.
            DeleteCurrentTimer();
            long duration = GetDuration();
            CurrentTimer = TurnTimerFactory.CreateTurnTimer(duration);
            CurrentTimer.OnComplete.AddListener(HandleTimerComplete);
            CurrentTimer.Start();
            TimerStartSignal.Dispatch();
        }

        private long GetDuration()
        {
            var turnTimerConfig = TurnTimerConfigService.GetConfig();
            return turnTimerConfig.TimeToWaitForOpponent;
        }

        private void DeleteCurrentTimer()
        {
            if (CurrentTimer != null)
            {
                CurrentTimer.Delete();
            }
        }

        public void StopTimer()
        {
            // Does nothing if no timer has been started.
            if (CurrentTimer != null)
            {
                CurrentTimer.Delete();
            }
        }

        private void HandleTimerComplete(TurnTimerParameters parameters)
        {
            StateMachine.Event(PvpEvent.WaitForOpponentDelayComplete);
        }
    }
}
