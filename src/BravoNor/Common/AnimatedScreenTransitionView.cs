using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Simple Mono script that can be used to animate scene transitions.
    /// </summary>
    public class AnimatedScreenTransitionView : MonoBehaviour, ScreenTransitionView
    {
        /// <summary>
        /// Awake must run before PlayIntro or PlayOutro, since it fetches the Animator and
        /// registers the exit callbacks.
        /// </summary>
        private Animator Animator;
        private StateMachineBehaviourListener AnimatorListener;

        public readonly Signal OnIntroCompleteSignal = new Signal();
        public readonly Signal OnOutroCompleteSignal = new Signal();

        public void Awake()
        {
            Animator = GetComponent<Animator>();
            // Stepping the animator forward by one second at wake moves it past its first second
            // of animation before any trigger is set.
            Animator.Update(1f);
            
            AnimatorListener = GetComponent<StateMachineBehaviourListener>();
            // The listener calls back when the animator leaves the enter or exit state, which is
            // when the intro or outro counts as complete.
            AnimatorListener.RegisterExitAction(AnimatorStates.EnterState.Id, HandleIntroComplete);
            AnimatorListener.RegisterExitAction(AnimatorStates.ExitState.Id, HandleOutroComplete);
        }

        private void HandleOutroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            StartCoroutine(WaitAndDispatchSignal(OnOutroCompleteSignal));
        }

        private void HandleIntroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            StartCoroutine(WaitAndDispatchSignal(OnIntroCompleteSignal));
        }

        private IEnumerator WaitAndDispatchSignal(Signal signal)
        {
            // Waiting one frame makes the signal fire after the animator's state-exit callback has
            // returned rather than inside it.
            yield return null;
            signal.Dispatch();
        }

        public void PlayIntro()
        {
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        public void PlayOutro()
        {
            Animator.SetTrigger(AnimatorParameters.ExitTrigger.Id);
        }

        public Signal GetIntroCompleteSignal()
        {
            return OnIntroCompleteSignal;
        }
        
        public Signal GetOutroCompleteSignal()
        {
            return OnOutroCompleteSignal;
        }

        /// <summary>
        /// True asks the caller to unload unused resources after this transition.
        /// </summary>
        public bool ShouldUnloadUnusedResources()
        {
            return true;
        }

        public void DestroyGameObject()
        {
            Destroy(gameObject);
        }
    }
}
