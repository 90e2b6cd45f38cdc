/*
 * Exposes the Animator and StateMachineBehaviourListener on a hero's block object to
 * Mecanim-controlled code, and relays a show-card request as a signal. Awake caches both
 * components and hands the Animator to the listener, so GetAnimator, SetTrigger and
 * GetStateChangeListener depend on Awake having run.
 */
using UnityEngine;
using BravoNor.Common;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    [RequireComponent(typeof(StateMachineBehaviourListener))]
    [RequireComponent(typeof(Animator))]
    public class HeroBlockAnimator : MonoBehaviour, MecanimControlledView
    {
        private StateMachineBehaviourListener Listener;
        private Animator Animator;
        public Signal OnShowCardSignal = new Signal();

        public void Awake()
        {
            Animator = GetComponent<Animator>();
            Listener = GetComponent<StateMachineBehaviourListener>();
            Listener.SetAnimator(Animator);
        }

        public Animator GetAnimator()
        {
            return Animator;
        }

        public void SetTrigger(AnimationParameter trigger)
        {
            Animator.SetTrigger(trigger.Id);
        }

        public StateMachineBehaviourListener GetStateChangeListener()
        {
            return Listener;
        }

        public void ShowCard()
        {
            // The component does nothing else on this request; listeners on OnShowCardSignal act
            // on it.
            OnShowCardSignal.Dispatch();
        }
    }
}
