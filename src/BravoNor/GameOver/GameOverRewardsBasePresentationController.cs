/*
 * Drives one reward panel on the game-over screen through show, collect animation and
 * fly-to-target tween. Show must run first, since it stores the view and context that every later
 * step reads. StartPresentation stores the completion callback and fires the collect animation.
 * The view's tween signal starts the flying icon, whose arrival by default dispatches
 * OnRewardCollected. By default, completion is reported when the animator enters the
 * collect-finished state, separately from when the tween ends.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.GameOver
{
    public abstract class GameOverRewardsBasePresentationController : GameOverRewardPresentationController
    {
        protected GameOverRewardsBasePresentationView View;
        protected GameOverRewardsViewContext Context;
        private readonly Signal OnRewardCollectedBackingSignal = new Signal();
        private System.Action CompletionCallback;

        public Signal OnRewardCollected
        {
            get { return OnRewardCollectedBackingSignal; }
        }

        public abstract bool IsNeeded(GameOverRewardsViewContext context);
        protected abstract string GetRewardLabelText();

        public virtual void Show(GameOverRewardPresentationView view, GameOverRewardsViewContext context)
        {
            Context = context;
            // The cast assumes the view passed in is a GameOverRewardsBasePresentationView; any
            // other implementation throws InvalidCastException.
            View = (GameOverRewardsBasePresentationView) view;

            View.gameObject.SetActive(true);
            View.RewardAmount.text = GetRewardLabelText();
            View.RewardAnimator.SetTrigger(View.ShowAnim);
        }

        public void StartPresentation(System.Action onComplete)
        {
            CompletionCallback = onComplete;
            OnStartPresentation();
        }

        protected virtual void OnStartPresentation()
        {
            // The tween is started by the view's signal rather than here, so its timing follows
            // whenever the view calls StartRewardTween.
            View.OnStartRewardTweenSignal.AddListener(StartRewardTween);
            StartCollectAnimation();
        }

        protected virtual void StartCollectAnimation()
        {
            // The state name string is converted to an AnimationParameter so that its Id can key
            // the enter-state callback.
            AnimationParameter finishedState = (AnimationParameter) View.CollectAnimFinishedState;
            View.StateMachineBehaviourListener.RegisterEnterAction(finishedState.Id, HandleCollectAnimFinished);
            View.RewardAnimator.SetTrigger(View.CollectAnim);
        }

        protected void HandleCollectAnimFinished(object sender,
            StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            // After this unsubscribe, a tween signal raised once the collect animation has
            // finished no longer starts a flight.
            View.OnStartRewardTweenSignal.RemoveListener(StartRewardTween);
            OnCollectAnimFinished();
        }

        protected void StartRewardTween()
        {
            FlyingUiObjectController flyingController = FlyingUiObjectController.Create(
                parent: View.gameObject,
                overlayCanvas: View.OverlayCanvas);

            GameObject tweenTargetGameObject = AutomationFindableFinder.Find(View.TweenTargetAutomationId);

            View.RewardIconRig.SetActive(true);
            GameObject tweenWithMe = View.RewardIconRig;

            // When the reward should stay visible, a copy of the icon rig is placed beside the
            // original under the same parent, and the copy flies instead.
            if (!View.HideRewardDuringTween)
            {
                GameObject newParent = Object.Instantiate(View.RewardIconRig);
                newParent.transform.SetParent(View.RewardIconRig.transform.parent, false);
                tweenWithMe = newParent;
            }

            // If no object with the target automation id is found, the flying object's own
            // transform becomes the destination, which yields a zero offset.
            RectTransform destinationTransform = tweenTargetGameObject != null
                ? (RectTransform) tweenTargetGameObject.transform
                : (RectTransform) tweenWithMe.transform;

            SetupFlyingController(flyingController, tweenWithMe, destinationTransform);

            flyingController.SetDelay(0);
            flyingController.StartFlight(OnRewardTweenFinished);
        }

        protected virtual void OnRewardTweenFinished()
        {
            OnRewardCollected.Dispatch();
        }

        protected virtual void OnCollectAnimFinished()
        {
            SignalCompletion();
        }

        private void SetupFlyingController(
            FlyingUiObjectController flyingController,
            GameObject objectToFly,
            RectTransform targetTransform)
        {
            Canvas destinationCanvas = targetTransform.gameObject.GetComponentInParent<Canvas>();
            Bounds destinationBounds = UIUtilities.CalculateRelativeRectTransformBoundsIgnoreChildren(
                (RectTransform) destinationCanvas.transform,
                targetTransform);

            Canvas originCanvas = objectToFly.GetComponentInParent<Canvas>();
            Bounds originBounds = UIUtilities.CalculateRelativeRectTransformBoundsIgnoreChildren(
                (RectTransform) originCanvas.transform,
                (RectTransform) objectToFly.transform);

            // Both centers are measured relative to their own canvases. Example: a destination
            // center of (300, 200) and an origin center of (100, 50) give an offset of (200, 150).
            Vector2 offsetToOriginalLocation = new Vector2(
                destinationBounds.center.x - originBounds.center.x,
                destinationBounds.center.y - originBounds.center.y);
            flyingController
                .TrackSpecificOffset(offsetToOriginalLocation)
                .SetFlightStyle(View.RewardTweenTime, View.RewardTweenType)
                .SetScaleCurve(View.RewardScaleCurve)
                .SetFadeOut(View.RewardFadeOutTime);

            flyingController.SetSourceGameObject(objectToFly, (RectTransform) objectToFly.transform.parent.transform);
        }

        protected void SignalCompletion()
        {
            // Null until StartPresentation has been called.
            CompletionCallback();
        }
    }
}
