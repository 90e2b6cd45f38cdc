/*
 * Animated popup that shows an amount of sun gained and raises OnAnimationEnd when its Animator
 * enters the exit state. Show sets the number text and the local flag and then fires the enter
 * trigger; Hide fires the hidden trigger.
 */
using BravoNor.Common;
using UnityEngine;
using strange.extensions.signal.impl;
using TMPro;

namespace BravoNor.Game
{
    public class SunDropperView : MonoBehaviour
    {
        public TextMeshPro ResourceCountTextField;
        public readonly Signal OnAnimationEnd = new Signal();
        private Animator Animator;
        private StateMachineBehaviourListener AnimatorListener;

        public void Awake()
        {
            Animator = GetComponent<Animator>();
            AnimatorListener = GetComponent<StateMachineBehaviourListener>();
            // Requires a StateMachineBehaviourListener on the same GameObject; entering the exit
            // state is the only path to OnAnimationEnd.
            AnimatorListener.RegisterEnterAction(AnimatorStates.ExitState.Id, HandleEndOfAnimation);
        }

        private void HandleEndOfAnimation(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            OnAnimationEnd.Dispatch();
        }

        public void Show(int amountGained, bool isLocal)
        {
            ResourceCountTextField.text = amountGained.ToString();
            // IsLocal is set before the enter trigger, so it is already in place when the entry
            // transition fires.
            Animator.SetBool(AnimatorParameters.IsLocal.Id, isLocal);
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        public void Hide()
        {
            Animator.SetTrigger(AnimatorParameters.HiddenTrigger.Id);
        }
    }
}
