/*
 * Drives slide-in and slide-out animations through Animator triggers. It dispatches
 * SlideOutAnimFinishedSignal when the Animator exits the state named SlideOutStateName, as
 * reported by the StateMachineBehaviourListener. The exit handler is registered in Awake from the
 * hashed state name, so changing SlideOutStateName afterwards has no effect.
 */
using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI
{
    public class GenericAnimatedScreenView : MonoBehaviour
    {
        public Animator Animator;

        public string SlideInAnimTrigger = "SlideIn";
        public string SlideOutAnimTrigger = "SlideOut";
        public string SlideOutStateName = "SlideOut";
        public StateMachineBehaviourListener StateMachineBehaviourListener;

        public Signal SlideOutAnimFinishedSignal = new Signal();

        public void Awake()
        {
            StateMachineBehaviourListener.RegisterExitAction(Animator.StringToHash(SlideOutStateName), HandleSlideOutComplete);
        }

        public void PlaySlideIn()
        {
            // Without an Animator, both play methods do nothing, and the slide-out signal never
            // fires.
            if(Animator != null)
            {
                Animator.SetTrigger(SlideInAnimTrigger);
            }
        }

        public void PlaySlideOut()
        {
            if (Animator != null)
            {
                Animator.SetTrigger(SlideOutAnimTrigger);
            }
        }

        private void HandleSlideOutComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            SlideOutAnimFinishedSignal.Dispatch();
        }
    }
}
