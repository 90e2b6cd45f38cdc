/*
 * Plays a buff or debuff on a Mecanim view, chosen by the sign of Delta. It spawns the matching
 * effect prefab under the given parent, fires the matching trigger and waits for the animator to
 * leave the matching state. It then sets IsComplete and dispatches CompleteSignal. A zero Delta
 * completes at once with no effect or trigger.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class BuffAnimationController
    {
        /// <summary>
        /// Sign picks the animation: -2 plays the debuff, 3 plays the buff, and 0 plays nothing.
        /// </summary>
        public int Delta;

        public GameObject BuffEffectResource;
        public GameObject DebuffEffectResource;

        public AnimationParameter BuffState;
        public AnimationParameter DebuffState;

        public AnimationParameter BuffTrigger;
        public AnimationParameter DebuffTrigger;

        public bool IsComplete;
        public readonly Signal CompleteSignal = new Signal();

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        public void PlayAnimation(MecanimControlledView view, GameObject parent)
        {
            if (Delta == 0)
            {
                // Completing right away still sends CompleteSignal, so anyone waiting on it is
                // released.
                Complete();
                return;
            }

            CreateEffectPrefab(parent);

            SetAnimatorState(view);
        }

        bool IsDebuff()
        {
            return Delta < 0;
        }

        void SetAnimatorState(MecanimControlledView view)
        {
            StateMachineBehaviourListener listener = view.GetStateChangeListener();
            if (IsDebuff())
            {
                // The exit action is registered before the trigger is set, so the state's exit is
                // reported back here.
                listener.RegisterExitAction(DebuffState.Id, HandleAnimationComplete);
                view.SetTrigger(DebuffTrigger);
            }
            else
            {
                listener.RegisterExitAction(BuffState.Id, HandleAnimationComplete);
                view.SetTrigger(BuffTrigger);
            }
        }

        void CreateEffectPrefab(GameObject parent)
        {
            GameObject effectPrefab = IsDebuff() ? DebuffEffectResource : BuffEffectResource;
            // A missing prefab only skips the particle effect; the animator trigger still plays.
            if(effectPrefab != null)
            {
                GameObject effect = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(effectPrefab);
                effect.transform.parent = parent.transform;
                effect.transform.localPosition = Vector3.zero;
                effect.GetOrAddComponent<DestroyAfterAnimation>();
            }
        }

        void HandleAnimationComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            StateMachineBehaviourListener listener = (StateMachineBehaviourListener)sender;
            // Both states are unregistered because the handler does not know which branch
            // registered it.
            listener.UnRegisterExitAction(DebuffState.Id, HandleAnimationComplete);
            listener.UnRegisterExitAction(BuffState.Id, HandleAnimationComplete);
            Complete();
        }

        void Complete()
        {
            IsComplete = true;
            CompleteSignal.Dispatch();
        }
    }
}
