/*
 * Unity view that drives a cutscene's Animator and reports its progress through two signals. On
 * Awake it caches the Animator and registers with the required state machine listener, so entering
 * the hidden state dispatches the complete signal. YieldEarly dispatches the yield signal. The
 * funnel events and the HUD flag are plain fields, which CutsceneAnimation sets and reads.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    [RequireComponent(typeof(StateMachineBehaviourListener))]
    [ExecuteInEditMode]
    [RequireComponent(typeof(Animator))]
    public class CutsceneViewComponent : View
    {
        public CopernicusFunnelEventsVersionThree? StartFunnelEvent;
        public CopernicusFunnelEventsVersionThree? EndFunnelEvent;
        public bool HidesTopHud;

        private Animator Animator;
        
        private readonly Signal CompleteSignal = new Signal();
        private readonly Signal YieldSignal = new Signal();

        /// <summary>
        /// base.Awake runs first, and the Animator must be cached before the listener is given it.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Animator = GetComponent<Animator>();
            SetupStateMachineListener();
        }

        private void SetupStateMachineListener()
    	{
            var stateMachineBehaviourListener = GetComponent<StateMachineBehaviourListener>();
            stateMachineBehaviourListener.SetAnimator(Animator);
            // Entering the hidden state is treated as the end of the cutscene and completes the
            // view.
            stateMachineBehaviourListener.RegisterEnterAction(AnimatorStates.HiddenState.Id, HandleHiddenState);
        }

        private void HandleHiddenState(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            CompleteSignal.Dispatch();
        }

        public void YieldEarly()
        {
            YieldSignal.Dispatch();
        }

        public void SendTrigger(AnimationParameter parameter)
        {
            Animator.SetTrigger(parameter.Id);
        }

        public void SetPosition(float x, float y)
        {
            // Copies the current position so z is kept and only x and y change.
            var targetPosition = this.gameObject.transform.position;
            targetPosition.x = x;
            targetPosition.y = y;
            this.gameObject.transform.position = targetPosition;
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public Signal GetCompleteSignal()
        {
            return CompleteSignal;
        }

        public Signal GetYieldSignal()
        {
            return YieldSignal;
        }

        public bool IsHidden()
        {
            // Checks layer 0 only, comparing the current state's short name hash with the hidden
            // state id.
            return Animator.GetCurrentAnimatorStateInfo(0).shortNameHash == AnimatorStates.HiddenState.Id;
        }
    }
}
