/*
 * Plays the won screen animation and dispatches YouWonLostScreenDismissedSignal when the listener
 * reports entering the AnimFinished state. It wires the listener in Awake and unhooks it in
 * OnDestroy.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.GameOver
{
    public class YouWonScreenView : View
    {
        public Animator Animator;
        public StateMachineBehaviourListener StateMachineBehaviourListener;

        /// <summary>
        /// This parameter is static, so all instances share one. Its Id keys both the register and
        /// unregister calls, which must match for the removal to work.
        /// </summary>
        private static readonly AnimationParameter AnimFinished = new AnimationParameter { Name = "AnimFinished" };

        [Inject]
        public YouWonLostScreenDismissedSignal YouWonLostScreenDismissedSignal { private get; set; }

        protected override void Awake()
        {
            base.Awake();

            StateMachineBehaviourListener.SetAnimator(Animator);
            StateMachineBehaviourListener.RegisterEnterAction(AnimFinished.Id, HandleAnimFinished);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            StateMachineBehaviourListener.UnRegisterEnterAction(AnimFinished.Id, HandleAnimFinished);
        }

        private void HandleAnimFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            YouWonLostScreenDismissedSignal.Dispatch();
        }
    }
}
