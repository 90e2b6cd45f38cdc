/*
 * Queued effect animation that configures and starts a turn timer when it begins, then reports
 * itself finished at once so the queue moves on while the timer keeps running. The creator must
 * set TimerParameters, TimerCompleteSignal and Timer before it starts. OnStarted asks
 * TurnTimeProvider for the duration, forwards the timer's completion to TimerCompleteSignal, logs,
 * starts the timer and announces it through TurnTimerStartedSignal.
 */
using BravoNor.Engine;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class StartTurnTimerAnimation : EffectAnimation
    {
        public TurnTimerParameters TimerParameters;
        public Signal<TurnTimerParameters> TimerCompleteSignal;

        public TurnTimer Timer;


        [Inject]
        public TurnTimerStartedSignal TimerStartedSignal { private get; set; }

        [Inject]
        public TurnTimeProvider TurnTimeProvider {private get;set;}

        [Inject]
        public ChannelLogger Logger {private get;set;}

        public override bool IsCompleted()
        {
            // Completion does not follow the timer: the animation counts as done as soon as
            // OnStarted has launched the timer.
            return true;
        }

        public override bool CanYield()
        {
            // we want to let the animation get removed immediately, and we do not want to "wait"
            return true;
        }

        protected override void OnStarted()
        {
            // Duration is assigned before Start, so the timer runs for whatever time the provider
            // returns for these parameters.
            Timer.Duration = TurnTimeProvider.GetTurnTime(TimerParameters);

            // The completion listener is attached before Start, so it is in place by the time the
            // timer can finish.
            Timer.OnComplete.AddListener(TimerCompleteSignal.Dispatch);

            LogMessage();
            Timer.Start();
            // Dispatched after Start, so listeners receive a timer that is already running.
            TimerStartedSignal.Dispatch(TimerParameters, Timer);
        }

        private void LogMessage()
        {
            const string tag = "TURN_TIMERS";
            var message = string.Format("Starting turn timer: {0} for {1}ms", Timer.GetId(), Timer.Duration);
            Logger.LogDebug(tag, message);
        }
    }
}
