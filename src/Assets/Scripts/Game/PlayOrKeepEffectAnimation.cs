/*
 * Shows an entry animation on TextObject and holds it until the player acts on a card. After
 * OnStarted fires the enter trigger, any of the three injected card signals starts the exit. The
 * exit path first removes all three listeners, then waits for the Animator to enter its exit state
 * before the effect counts as complete. If TextObject, its Animator or its
 * StateMachineBehaviourListener is missing, the effect completes at once. When WaitForAnimation is
 * false, the queue is told it is complete and may yield from the start, whatever the animator is
 * doing.
 */
using UnityEngine;
using BravoNor.Common;

namespace Assets.Scripts.Game {
    public class PlayOrKeepEffectAnimation : BravoNor.Game.EffectAnimation {

        [Inject]
        public BravoNor.Game.CardDraggedSignal CardDraggedSignal { private get; set; }
        [Inject]
        public BravoNor.Game.RemoveSuperblockCardFromHandSignal RemoveSuperblockCardFromHandSignal { private get; set; }
        [Inject]
        public BravoNor.Game.MoveSuperblockCardIntoHandSignal MoveSuperblockCardIntoHandSignal { private get; set; }

        public GameObject TextObject;
        private StateMachineBehaviourListener StateMachineListener;
        private Animator Animator;
        private bool IsComplete;
        public bool WaitForAnimation;
        public float MinimumTimeToWait;

        public override bool IsCompleted() {
            return IsAnimationComplete();
        }

        public override bool CanYield() {
            return IsAnimationComplete();
        }

        private bool IsAnimationComplete() {
            // Both IsCompleted and CanYield go through here, so clearing WaitForAnimation lets the
            // queue move on while the enter or exit animation is still playing.
            return IsComplete || !WaitForAnimation;
        }

        protected override void OnStarted() {
            // Without a text object there is nothing to animate, so the effect is marked complete
            // and no signal listeners are added.
            if (null == TextObject) {
                IsComplete = true;
                return;
            }
                
            Animator = TextObject.GetComponent<Animator>();
            StateMachineListener = TextObject.GetComponent<StateMachineBehaviourListener>();
            if (Animator == null || StateMachineListener == null) {
                IsComplete = true;
                return;
            }

            // The same handler name is added to all three signals. The Vector3 overload lets a
            // signal that carries a position share the parameterless exit path.
            CardDraggedSignal.AddListener( HandleExitEvent );
            RemoveSuperblockCardFromHandSignal.AddListener( HandleExitEvent );
            MoveSuperblockCardIntoHandSignal.AddListener( HandleExitEvent );

            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        private void HandleExitEvent(Vector3 vector3) {
            HandleExitEvent();
        }

        /// <summary>
        /// Listeners are removed first, so a second signal arriving before the exit state cannot
        /// fire the exit trigger again or register a second enter action.
        /// </summary>
        private void HandleExitEvent() {
            CardDraggedSignal.RemoveListener( HandleExitEvent );
            RemoveSuperblockCardFromHandSignal.RemoveListener( HandleExitEvent );
            MoveSuperblockCardIntoHandSignal.RemoveListener( HandleExitEvent );
            // The enter action is registered before the trigger is set, so entering the exit state
            // cannot be missed.
            StateMachineListener.RegisterEnterAction(AnimatorStates.ExitState.Id, OnAnimationComplete);
            Animator.SetTrigger(AnimatorParameters.ExitTrigger.Id);
        }

        private void OnAnimationComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs e) {
            // Unregistering keeps later entries into the exit state from calling this handler
            // again on an effect that is already finished.
            StateMachineListener.UnRegisterEnterAction(AnimatorStates.ExitState.Id, OnAnimationComplete);
            IsComplete = true;
        }
    }
}
