/*
 * Unity view for the tutorial prefab; the same object must carry an Animator, a BoxCollider2D and
 * a StateMachineBehaviourListener. Awake caches the collider and animator and registers for entry
 * into the animator's hidden state, which dispatches CompleteSignal. Callers drive it by firing
 * triggers, moving it, hit-testing points against the collider, and asking whether layer 0
 * currently sits in the hidden state.
 */
namespace BravoNor.Game
{
    using BravoNor.Common;
    using strange.extensions.signal.impl;
    using UnityEngine;
    using UnityEngine.Assertions;

    [ExecuteInEditMode]
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(BoxCollider2D))]
    [RequireComponent(typeof(StateMachineBehaviourListener))]
    public class DragCardToLaneTutorialViewComponent : strange.extensions.mediation.impl.View
    {
        private Animator Animator;
        private Collider2D Collider;

        public readonly Signal CompleteSignal = new Signal();

        protected override void Awake()
        {
            base.Awake();
            Collider  = GetComponent<BoxCollider2D>();
            Animator = GetComponent<Animator>();
            // Must follow the Animator lookup, since the listener is handed the cached Animator.
            SetupStateMachineListener();
        }

        private void SetupStateMachineListener()
        {
            var listener = GetComponent<StateMachineBehaviourListener>();
            listener.SetAnimator(Animator);
            listener.RegisterEnterAction(AnimatorStates.HiddenState.Id, HandleHiddenState);
        }

        private void HandleHiddenState(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            CompleteSignal.Dispatch();
        }

        public void SendTrigger(AnimationParameter parameter)
        {
            Animator.SetTrigger(parameter.Id);
        }

        public void SetPosition(float x, float y)
        {
            // Only x and y are replaced and z is kept; for example a position of (1, 2, 5) with
            // SetPosition(3, 4) becomes (3, 4, 5).
            Vector3 position = gameObject.transform.position;
            position.x = x;
            position.y = y;
            gameObject.transform.position = position;
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool Overlaps(Vector2 point)
        {
            // OverlapPoint expects a world-space point.
            return Collider.OverlapPoint(point);
        }

        public Signal GetCompleteSignal()
        {
            return CompleteSignal;
        }

        public bool IsHidden()
        {
            // Reads only layer 0's current state; during a transition that is still the state
            // being left.
            return Animator.GetCurrentAnimatorStateInfo(0).shortNameHash == AnimatorStates.HiddenState.Id;
        }
    }
}
