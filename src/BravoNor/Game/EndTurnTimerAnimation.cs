/*
 * Tears down a turn timer when started by stopping it, removing it from the timer stack and
 * deleting it. It always reports completed and yieldable, so it never holds up the queue.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class EndTurnTimerAnimation : EffectAnimation
    {
        [Inject] public TurnTimerStack TimerStack { private get; set; }
        [Inject] public ChannelLogger Logger { private get; set; }

        /// <summary>
        /// Must be assigned before the animation starts, because OnStarted calls Timer.GetId()
        /// first and a null timer throws there.
        /// </summary>
        public TurnTimer Timer;


        public override bool IsCompleted()
        {
            return true;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            Logger.LogDebug("TURN_TIMERS", "Ending Turn Timer: " + Timer.GetId() );
            Timer.Stop();
            TimerStack.Remove(Timer);
            Timer.Delete();
        }

    }
}
