/*
 * Drives the target icon's Animator from a requested TargetState. SetState only records the next
 * state. Update applies it by switching off the current state's bool parameter and then setting
 * the new state's bool or firing its trigger. Several SetState calls between two Updates therefore
 * apply only the last one. Hover is pushed to the Animator as soon as it is set.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class TargetIconViewComponent : View, TargetIconView, ViewObject
    {
        private Animator Animator;

        /// <summary>
        /// The Animator is fetched here, so the IsHoveredOver setter and state changes need Awake
        /// to have run first.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            this.Animator = this.GetComponent<Animator>();
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }
        
        private TargetState CurrentState = TargetState.Hidden;

        private TargetState NextState = TargetState.Hidden;

        /// <summary>
        /// States are compared by reference, which works because every TargetState is a shared
        /// static instance.
        /// </summary>
        public void Update()
        {
            if (CurrentState != NextState)
            {
                ClearCurrentState();
                SetNextState();
            }
        }

        private void SetNextState()
        {
            AnimationParameter parameter = this.NextState.ToAnimationParameter();
            if (NextState.IsForBoolean())
            {
                Animator.SetBool(parameter.Id, true);
            }
            else
            {
                Animator.SetTrigger(parameter.Id);
            }

            CurrentState = NextState;
        }

        /// <summary>
        /// Triggers reset themselves, so only bool states need switching off. For example, going
        /// from Hidden to EnemyTarget sets IsHidden to false and then fires EnemyTargetTrigger.
        /// </summary>
        private void ClearCurrentState()
        {
            AnimationParameter parameter = this.CurrentState.ToAnimationParameter();
            if (CurrentState.IsForBoolean())
            {
                Animator.SetBool(parameter.Id, false);
            }
        }

        private bool IsHoveredOverField;

        public bool IsHoveredOver
        {
            get
            {
                return IsHoveredOverField;
            }
            set
            {
                IsHoveredOverField = value;
                Animator.SetBool(AnimatorParameters.IsHoveredBool.Id, IsHoveredOverField);
            }
        }

        public bool Overlaps(Vector2 point)
        {
            return false;
        }

        public void SetState(TargetState state)
        {
            this.NextState = state;
        }
    }
}
