/*
 * Dispatches EndTurnSignal with its play type as soon as the effect queue starts it, then
 * completes at once.
 */
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    public class EndTurnEffectAnimation : EffectAnimation
    {
        [Inject] public EndTurnSignal EndTurnSignal { private get; set; }
        /// <summary>
        /// Set by the end-turn mediator from the game facade before queueing.
        /// </summary>
        public PlayType Type;

        private bool IsComplete = false;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            // Reports yieldable only once it has started and completed, never while it waits in
            // the queue.
            return IsComplete;
        }

        protected override void OnStarted()
        {
            EndTurnSignal.Dispatch(Type);
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
