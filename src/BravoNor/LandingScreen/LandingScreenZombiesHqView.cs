/*
 * Unity view for the zombie headquarters. It shows a locked, unlocked or unlocking state through
 * three animator triggers and writes the unlock text. It reports clicks and the end of the unlock
 * through two signals. The mediator picks the initial state and starts the unlock sequence.
 * OnZombieHeadquartersUnlocked raises UnlockCompleteSignal so the mediator can restore the HUD.
 */
using BravoNor.Common;
using System;
using TMPro;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.LandingScreen
{
    public class LandingScreenZombiesHqView : View
    {
        public GameObject Button;
        public TextMeshPro UnlockText;
        public Animator Animator;
        public StateMachineBehaviourListener StateMachineBehaviourListener;
        public GameObject UnlockPoofObject;
        public AnimationEventListener UnlockPoofEventListener;

        private static readonly AnimationParameter LockHeadquartersAnimationTrigger = (AnimationParameter)
            "Lock";

        private static readonly AnimationParameter UnlockImmediatelyHeadquartersAnimationTrigger = (AnimationParameter)
            "UnlockImmediately";

        private static readonly AnimationParameter StartUnlockAnimationTrigger = (AnimationParameter)
            "StartUnlockAnimation";

        /// <summary>
        /// Both signals are created together with the view, so the mediator can attach listeners as
        /// soon as it registers.
        /// </summary>
        public Signal ButtonClickedSignal = new Signal();
        public Signal UnlockCompleteSignal = new Signal();

        private readonly Color DarkenedColor = new Color(0.25f, 0.25f, 0.25f);

        /// <summary>
        /// Only the poof listener is wired here. It turns the poof object off whenever the poof
        /// animation reports completion.
        /// </summary>
        protected override void Awake()
        {
            if (UnlockPoofEventListener != null)
            {
                UnlockPoofEventListener.AnimationComplete += OnPoofAnimationComplete;
            }

            base.Awake();
        }

        private void OnPoofAnimationComplete(object sender, EventArgs e)
        {
            if (UnlockPoofObject != null)
            {
                UnlockPoofObject.SetActive(false);
            }
        }

        public void HandleButtonClicked()
        {
            ButtonClickedSignal.Dispatch();
        }

        public void OnWaitBeforeUnlockDelayComplete()
        {
        }

        /// <summary>
        /// A null TextMeshPro reference makes this a no-op. The mediator passes an empty string
        /// once no missions remain.
        /// </summary>
        public void UpdateUnlockText(string text)
        {
            if (UnlockText != null)
            {
                UnlockText.text = text;
            }
        }

        public void ShowAsLocked()
        {
            if (Animator != null)
            {
                Animator.SetTrigger(LockHeadquartersAnimationTrigger.Id);
            }
        }

        public void ShowAsUnlocked()
        {
            if (Animator != null)
            {
                Animator.SetTrigger(UnlockImmediatelyHeadquartersAnimationTrigger.Id);
            }
        }

        public void ShowZombieHqUnlockSequence()
        {
            if (Animator != null)
            {
                Animator.SetTrigger(StartUnlockAnimationTrigger.Id);
            }
        }

        public void OnZombieHeadquartersUnlocked()
        {
            UnlockCompleteSignal.Dispatch();
        }
    }
}
