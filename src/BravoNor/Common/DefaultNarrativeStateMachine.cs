/*
 * Moves a narrative cutscene through a fixed set of states. Update polls the Animator and the
 * real-time clock each frame and turns what it sees into events, while callers feed in taps and
 * dismiss requests through HandleEvent. A tap once the grace period ends skips the clip to its
 * last frame, plays a sound and starts a skip delay. Once the clip ends, a dismiss is allowed or
 * that delay passes, a further tap plays a click and sends the done notification.
 */
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Common
{
    public class DefaultNarrativeStateMachine : NarrativeStateMachine
    {
        private const string TAPPED_AUDIO_EVENT = "Play_AutoGUI_Cutscene_Click";
        private const string TAPPED_TO_SKIP = "Play_HeroNarrative_Tap_To_Continue";

        /// <summary>
        /// Table of (current state, event) pairs mapped to a next state and a handler; it is built
        /// once in the constructor and only Event changes its state.
        /// </summary>
        private readonly GenericStateMachine<NarrativeState, NarrativeEvent> Transitions;
        private readonly Animator Animator;
        private readonly SoundManagerInterface SoundManager;
        private readonly NarrativeNotifier Notifier;
        private readonly NarrativeTapTimings Timings;

        /// <summary>
        /// Stays zero until SkipToEnd stamps it with the real time of the skip tap.
        /// </summary>
        private float SkipDelayStartTime;

        public DefaultNarrativeStateMachine(
            SoundManagerInterface soundManager,
            NarrativeNotifier notifier,
            Animator animator,
            NarrativeTapTimings timings)
        {
            SoundManager = soundManager;
            Notifier = notifier;
            Animator = animator;
            Timings = timings;
            Transitions = CreateTransitionMachine();
        }

        /// <summary>
        /// Paths: Initialized→Started→CanTapToSkip, then either a tap
        /// (→WaitingOnSkipDelay→TapToComplete) or animation end / AllowDismiss (→TapToComplete),
        /// and a final tap to Complete.
        /// </summary>
        private GenericStateMachine<NarrativeState, NarrativeEvent> CreateTransitionMachine()
        {
            var machine = new GenericStateMachine<NarrativeState, NarrativeEvent>();

            machine.AddEventHandler(
                NarrativeState.Initialized,
                NarrativeEvent.Start,
                NarrativeState.Started,
                SendStartNotification);

            machine.AddEventHandler(
                NarrativeState.Started,
                NarrativeEvent.GracePeriodComplete,
                NarrativeState.CanTapToSkip,
                NullHandler);

            // The same Tap event means "skip" here and "finish" in TapToComplete, so the current
            // state decides what a tap does.
            machine.AddEventHandler(
                NarrativeState.CanTapToSkip,
                NarrativeEvent.Tap,
                NarrativeState.WaitingOnSkipDelay,
                SkipToEnd);

            machine.AddEventHandler(
                NarrativeState.CanTapToSkip,
                NarrativeEvent.AnimationFinished,
                NarrativeState.TapToComplete,
                NullHandler);

            machine.AddEventHandler(
                NarrativeState.CanTapToSkip,
                NarrativeEvent.AllowDismiss,
                NarrativeState.TapToComplete,
                NullHandler);

            machine.AddEventHandler(
                NarrativeState.WaitingOnSkipDelay,
                NarrativeEvent.TapToSkipDelayComplete,
                NarrativeState.TapToComplete,
                NullHandler);

            machine.AddEventHandler(
                NarrativeState.TapToComplete,
                NarrativeEvent.Tap,
                NarrativeState.Complete,
                FinishNarrative);

            return machine;
        }

        public void Update()
        {
            UpdateAnimationState();
            // Both checks run every frame and raise their events repeatedly; the table decides
            // which of them takes effect in the current state.
            UpdateSkipDelay();
        }

        private void UpdateSkipDelay()
        {
            float realRealTime = Time.realtimeSinceStartup;
            // This runs even before any skip, with the start time still zero, but
            // TapToSkipDelayComplete is only mapped from WaitingOnSkipDelay.
            if (this.Timings.IsPastSkipDelay(SkipDelayStartTime, realRealTime))
            {
                HandleEvent(NarrativeEvent.TapToSkipDelayComplete);
            }
        }

        private void UpdateAnimationState()
        {
            AnimatorStateInfo stateInfo = this.Animator.GetCurrentAnimatorStateInfo(0);
            // normalizedTime is the fraction of the clip played, so 0.5 of a 4-second clip gives 2
            // seconds elapsed and 2 remaining; at 1.0 or above, remaining is zero or less.
            float elapsedSeconds = stateInfo.normalizedTime * stateInfo.length;
            float timeRemainingInAnimation = stateInfo.length - elapsedSeconds;

            if (this.Timings.IsPastGracePeriod(elapsedSeconds))
            {
                HandleEvent(NarrativeEvent.GracePeriodComplete);
            }

            if (timeRemainingInAnimation <= 0.0f)
            {
                // Only mapped from CanTapToSkip, so a clip ending during Started or after a skip
                // does not move the state.
                HandleEvent(NarrativeEvent.AnimationFinished);
            }
        }

        public void HandleEvent(NarrativeEvent eventType)
        {
            this.Transitions.Event(eventType);
        }

        private void SendStartNotification()
        {
            Notifier.SendStartNotification();
        }

        public bool IsAnimationComplete()
        {
            NarrativeState currentState = this.Transitions.CurrentState;
            // True in CanTapToSkip as well as in Complete, not only after the final tap.
            return currentState == NarrativeState.CanTapToSkip || currentState == NarrativeState.Complete;
        }

        private void FinishNarrative()
        {
            this.SoundManager.GenericSoundEvent(TAPPED_AUDIO_EVENT, null);
            Notifier.SendDoneNotification();
        }

        private void SkipToEnd()
        {
            AnimatorStateInfo stateInfo = this.Animator.GetCurrentAnimatorStateInfo(0);
            this.SoundManager.GenericSoundEvent(TAPPED_TO_SKIP, null);
            // Restarts the current layer-0 state at a fixed time equal to its length, putting it
            // on its last frame, so the next UpdateAnimationState sees no time remaining.
            this.Animator.PlayInFixedTime(stateInfo.fullPathHash, 0, stateInfo.length);
            // Real time is not scaled by Time.timeScale, so the skip delay runs even when game
            // time is paused or slowed.
            this.SkipDelayStartTime = Time.realtimeSinceStartup;
            this.Notifier.SendTapToSkipNotification();
        }

        private void NullHandler()
        {
        }
    }
}
