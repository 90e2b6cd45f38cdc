/*
 * Runs a tutorial overlay whose steps alternate with a list of combat animations handed in before
 * it starts. Starting instantiates the tutorial prefab under the root view and listens to three of
 * its signals. A wait-for-input step arms a one-shot input handler that advances the view, while
 * the ready and complete signals pull the next combat animation to the front of the effect queue.
 * As each combat animation finishes, the view moves to its next step. Once the list is empty, the
 * tutorial destroys its view and reports completion.
 */
namespace BravoNor.Game
{
    using Application;
    using UnityEngine;
    using System.Collections.Generic;

    public class CombatTutorialAnimation : EffectAnimation
    {
        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }
        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }
        [Inject]
        public InputNotifier InputNotifier { private get; set; }
        [Inject]
        public ObjectLifecycleManager DestroyerOfObjects { private get; set; }
        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        /// <summary>
        /// Filled through AddCombatAnimation before the tutorial starts, then consumed from the
        /// front, so combat animations play in the order they were added.
        /// </summary>
        readonly List<EffectAnimation> CombatAnimations = new List<EffectAnimation>();

        const string COMBAT_TUTORIAL_PATH = "Prefabs/FTUE/InGame/CombatTutorial";

        bool IsComplete;
        bool IsCombatAnimationPlaying;
        TutorialView View;

        public virtual void AddCombatAnimation(EffectAnimation animation)
        {
            CombatAnimations.Add(animation);
        }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return false;
        }

        protected override void OnStarted()
        {
            View = ResourceInstantiator.InstantiatePrefab<TutorialView>(COMBAT_TUTORIAL_PATH, RootView);
            View.WaitForInputSignal.AddListener(HandleWaitForInput);
            View.ReadyForNextSequenceSignal.AddListener(HandleReadyForNextSequence);
            View.CompleteSignal.AddListener(HandleViewComplete);
        }

        /// <summary>
        /// Takes animations in the order they were added; with none left and none playing, the
        /// tutorial completes.
        /// </summary>
        void ShowNextCombatAnimation()
        {
            if (CombatAnimations.Count > 0)
            {
                EffectAnimation animation = CombatAnimations[0];
                CombatAnimations.RemoveAt(0);

                // The listener is removed again in HandleCombatAnimationComplete, so each combat
                // animation notifies this tutorial only once.
                animation.CompleteSignal.AddListener(HandleCombatAnimationComplete);
                // Set before queuing so that a ready or complete signal from the view arriving
                // meanwhile falls through both branches and cannot complete the tutorial while a
                // combat animation is still running.
                IsCombatAnimationPlaying = true;
                AnimationQueue.AddAnimationToFrontOfQueue(animation);
            }
            else if (!IsCombatAnimationPlaying && !IsComplete)
            {
                Complete();
            }
        }

        void Complete()
        {
            // Set first, so IsCompleted reports true and the guard in ShowNextCombatAnimation
            // stops it from calling Complete again.
            IsComplete = true;
            DestroyerOfObjects.Destroy(View.GetGameObject());
            CompleteSignal.Dispatch(this);
        }

        void HandleReadyForNextSequence()
        {
            ShowNextCombatAnimation();
        }

        void HandleCombatAnimationComplete(EffectAnimation animation)
        {
            animation.CompleteSignal.RemoveListener(HandleCombatAnimationComplete);
            IsCombatAnimationPlaying = false;
            // Example: with two animations added, the first one finishing leaves one in the list,
            // so the view shows its next step; the second one finishing leaves zero, and the
            // tutorial completes here directly.
            if (CombatAnimations.Count == 0)
            {
                Complete();
            }
            else
            {
                View.ShowNextStep();
            }
        }

        void HandleWaitForInput()
        {
            // The handler is meant for one input only: HandleInputReceived unregisters itself
            // before advancing the view.
            InputNotifier.AddInputStartHandler(HandleInputReceived);
        }

        void HandleInputReceived()
        {
            InputNotifier.RemoveInputStartHandler(HandleInputReceived);
            View.ShowNextStep();
        }

        void HandleViewComplete()
        {
            ShowNextCombatAnimation();
        }
    }
}
