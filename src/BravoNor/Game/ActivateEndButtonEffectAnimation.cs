/*
 * Switches the end-turn button to its active state as one animation step, unless a cancel signal
 * fired first. On start it picks the event to send to the button's state machine, based on whether
 * PlayCache reports playable cards, and sets the zombie sprite overrides from SpriteState. It then
 * completes at once, within the same call. SetupCanceller must run before the animation starts,
 * because OnStarted removes the listener from CancelSignal unconditionally.
 */
using BravoNor.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class ActivateEndButtonEffectAnimation : EffectAnimation
    {
        [Inject] public PlayCache PlayCache { private get; set; }

        public GenericStateMachine<EndTurnStates, EndTurnEvents> SafetyMachine;
        public EndTurnButtonView View;
        public EndTurnSpriteStates SpriteState;
        public EndTurnEvents PlayableCardsEvent;
        public EndTurnEvents NoPlayableCardsEvent;
        private bool Complete;

        private Signal CancelSignal;
        private bool IsAnimationCancelled;

        public override bool IsCompleted()
        {
            return Complete;
        }

        public override bool CanYield()
        {
            return Complete;
        }

        /// <summary>
        /// The signal is kept so OnStarted can unhook the listener. Only a cancel that arrives
        /// before the start has any effect.
        /// </summary>
        public void SetupCanceller(Signal signal)
        {
            CancelSignal = signal;
            CancelSignal.AddListener(HandleAnimationCancelled);
        }

        private void HandleAnimationCancelled()
        {
            IsAnimationCancelled = true;
        }

        protected override void OnStarted()
        {
            if (!IsAnimationCancelled)
            {
                ActivateButton();
            }

            // The step completes whether or not it was cancelled. A cancelled step simply skips
            // the button change.
            CancelSignal.RemoveListener(HandleAnimationCancelled);
            Complete = true;
            CompleteSignal.Dispatch(this);
        }

        private void ActivateButton()
        {
            // The choice between the two configured events depends only on whether any card in
            // PlayCache is playable right now.
            var playEvent = PlayCache.HasPlayableCards() ? PlayableCardsEvent : NoPlayableCardsEvent;

            switch(SpriteState)
            {
                case EndTurnSpriteStates.MainPhase:
                    View.UseZombieOverrides = false;
                    break;
                case EndTurnSpriteStates.TricksPhase:
                    View.UseZombieOverrides = true;
                    break;
                // KeepOldValue leaves whichever override flag an earlier activation set.
                case EndTurnSpriteStates.KeepOldValue:
                    // no change
                    break;
            }

            // The sprite override flag is set before the event is sent to the state machine.
            SafetyMachine.Event(playEvent);
        }
    }
}
