/*
 * Unity view for the plant headquarters on the landing screen. It relays button clicks through
 * ButtonClickedSignal, drives the headquarters animator with two triggers, and shows and hides an
 * unlock poof object. Starting the unlock sequence darkens the headquarters sprite. The poof
 * appears when OnWaitBeforeUnlockDelayComplete runs and is turned off again when its own animation
 * reports completion.
 */
using System;
using UnityEngine;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace BravoNor.LandingScreen
{
    public class LandingScreenPlantHqView : View
    {
        public GameObject Button;
        public Animator Animator;
        public StateMachineBehaviourListener StateMachineBehaviorListener;
        public GameObject UnlockPoofObject;
        public AnimationEventListener UnlockPoofEventListener;
        public SpriteRenderer PlantHqImageSpriteRenderer;

        /// <summary>
        /// Trigger names are wrapped once as static AnimationParameter values and handed to the
        /// animator by their Id.
        /// </summary>
        private static readonly AnimationParameter UnlockImmediatelyHeadquartersAnimationTrigger = (AnimationParameter)
            "UnlockImmediately";
        
        private static readonly AnimationParameter StartUnlockAnimationTrigger = (AnimationParameter)
            "ShowUnlockSequence";

        public Signal ButtonClickedSignal = new Signal();
        /// <summary>
        /// The no-op default handler lets OnPlantHeadquartersUnlocked raise the event with no null
        /// check even when nobody has subscribed.
        /// </summary>
        public event EventHandler HeadquartersUnlockAnimationComplete = (object sender, EventArgs args) => {};

        /// <summary>
        /// Quarter-brightness grey tint applied to the headquarters sprite when the unlock sequence
        /// starts.
        /// </summary>
        private readonly Color DarkenedColor = new Color(0.25f, 0.25f, 0.25f);

        public void HandleButtonClicked()
        {
            ButtonClickedSignal.Dispatch();
        }

        /// <summary>
        /// Serialized references may be unassigned, so each one is null-checked. The poof
        /// subscription made here is what deactivates the poof object once its animation completes.
        /// base.Awake runs after this wiring.
        /// </summary>
        protected override void Awake()
        {
            if (StateMachineBehaviorListener != null)
            {
                StateMachineBehaviorListener.SetAnimator(Animator);
            }

            if (UnlockPoofEventListener != null)
            {
                UnlockPoofEventListener.AnimationComplete += OnUnlockPoofAnimationComplete;
            }

            base.Awake();
        }
 
        private void OnUnlockPoofAnimationComplete(object sender, EventArgs  e)
        {
            if (UnlockPoofObject != null)
            {
                UnlockPoofObject.SetActive(false);
            }
        }

        public void ShowPlantHeadquartersUnlockSequence()
        {
            if (PlantHqImageSpriteRenderer != null)
            {
                PlantHqImageSpriteRenderer.color = DarkenedColor;
            }

            if (Animator != null)
            {
                Animator.SetTrigger(StartUnlockAnimationTrigger.Id);
            }
        }

        public void ShowPlantHeadquartersIdle()
        {
            if (Animator != null)
            {
                Animator.SetTrigger(UnlockImmediatelyHeadquartersAnimationTrigger.Id);
            }
        }

        public void OnWaitBeforeUnlockDelayComplete()
        {
            if (UnlockPoofObject != null)
            {
                UnlockPoofObject.SetActive(true);
            }
        }

        public void OnPlantHeadquartersUnlocked()
        {
            HeadquartersUnlockAnimationComplete(this, null);
        }
    }
}
