/*
 * Animated pack rewards panel that reports two moments through its public signals. Awake caches
 * the Animator and the StateMachineBehaviourListener from the same GameObject and registers an
 * action for the exit state, and Start fires the enter trigger. A continue tap only raises
 * ContinueTappedSignal. The outro starts when PlayOuttro is called, and CompleteSignal fires when
 * the listener reports the exit state.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

using BravoNor.Common;

namespace BravoNor.GameOver {
    public class GameOverPackRewardsView: View {
        public readonly Signal ContinueTappedSignal = new Signal();
        public readonly Signal CompleteSignal = new Signal();

        private Animator Animator;
        private StateMachineBehaviourListener AnimatorListener;

        public GameOverPackRewardsView(): base() { }

        protected override void Awake() {
            base.Awake();

            Animator = GetComponent<Animator>();
            AnimatorListener = GetComponent<StateMachineBehaviourListener>();
            AnimatorListener.RegisterExitAction(AnimatorStates.ExitState.Id, HandleOutroComplete);
        }

        protected override void Start() {
            base.Start();
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        public void HandleContinueTapped() {
            ContinueTappedSignal.Dispatch();
        }

        public void PlayOuttro() {
            Animator.SetTrigger(AnimatorParameters.ExitTrigger.Id);
        }

        private void HandleOutroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs) {
            CompleteSignal.Dispatch();
        }
    }
}
