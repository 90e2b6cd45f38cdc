/*
 * OnStarted instantiates the prefab at "Prefabs/" plus Config.AssetPath under the context root
 * view, subscribes to the Dismisser, and shows the view either at once or after Config.Delay
 * through a delayed call. Dismissal and cancellation share the same teardown: remove the listener,
 * stop the dismisser, cancel any pending delay and destroy the view, which also sets the
 * completion flag. Config and Dismisser must be assigned before Start, as the record processor
 * does.
 */
namespace BravoNor.Game
{
    using BravoNor.Core.Data;
    using BravoNor.Utilities;
    using strange.extensions.context.api;
    using UnityEngine;

    /// <summary>
    /// Tutorial arrow that asks the player to drag a card into a lane. It completes when the
    /// player dismisses it or when it is canceled, and it does not block later animations.
    /// </summary>
    public class DragCardToLaneTutorialAnimation : EffectAnimation
    {
        [Inject]
        public ObjectLifecycleManager ObjectLifecycleManager { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

        public DragCardToLaneTutorialEventConfig Config;
        public GameEventDismisser Dismisser;

        private bool IsComplete;
        private DragCardToLaneTutorialViewComponent View;
        /// <summary>
        /// Non-null only while a delayed show is pending.
        /// </summary>
        private LTDescr DelayHandler;

        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            View = ResourceInstantiator.InstantiatePrefab<DragCardToLaneTutorialViewComponent>("Prefabs/" + Config.AssetPath, RootView);
            SetupInputHandler();
            StartAnimation();
        }

        private void StartAnimation()
        {
            if(HasDelay())
            {
                DelayHandler = TweenFactory.DelayedCall(Config.Delay, HandleDelayComplete);
            }
            else
            {
                ShowView();
            }
        }

        private void HandleDelayComplete()
        {
            // Cleared once the call has fired, so a later CancelDelay does not cancel a finished
            // tween.
            DelayHandler = null;
            ShowView();
        }

        private void ShowView()
        {
            View.GetGameObject().SetActive(true);
            View.SendTrigger(AnimatorParameters.EnterTrigger);
        }

        private bool HasDelay()
        {
            // A delay within float tolerance of zero shows the view at once; for example Delay 0
            // shows immediately, while Delay 1.5 waits for the delayed call.
            return !Mathf.Approximately(Config.Delay, 0f);
        }

        private void SetupInputHandler()
        {
            Dismisser.DismissSignal.AddListener(HandleDismissal);
            Dismisser.StartWaitingForDismissal();
        }

        private void HandleDismissal()
        {
            Dismisser.DismissSignal.RemoveListener(HandleDismissal);
            Dismisser.StopWaitingForDismissal();
            // Canceling the pending delay keeps ShowView from running on a view that HideView is
            // about to destroy.
            CancelDelay();
            HideView();
        }

        private void HideView()
        {
            IsComplete = true;
            ObjectLifecycleManager.Destroy(View.GetGameObject());
        }

        private void CancelDelay()
        {
            if(DelayHandler != null)
            {
                DelayHandler.cancel();
                DelayHandler = null;
            }
        }

        protected override void OnCanceled()
        {
            Dismisser.DismissSignal.RemoveListener(HandleDismissal);
            Dismisser.StopWaitingForDismissal();
            CancelDelay();
            // View is still null if cancellation comes before OnStarted has instantiated the
            // prefab.
            if(View != null)
            {
                HideView();
            }
            Dismisser = new NullGameEventDismisser();
        }
    }
}
