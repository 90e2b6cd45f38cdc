/*
 * Smoothly scrolls a vertical scroller until a child item shows within top and bottom margins,
 * then runs a callback and removes itself. CreateOrReplace attaches the component to the
 * scroller's object or reuses the one already there. SetParameters stores the child, the margins
 * and the easing. StartTween has to come last: it asks the scroller for a direction and a target,
 * then either finishes at once or starts a 0-to-1 value tween whose updates set
 * verticalNormalizedPosition.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using BravoNor.Utilities;

namespace BravoNor.UI
{
    /// <summary>
    /// Handles tweening the given scroller to focus on a target child. Created via factory method (current/replace) on the scroller
    /// that you want to focus. Parent scroll must be vertical.
    /// </summary>
    public class FancyScrollRectFocusTweener : UIBehaviour
    {
        private FancyScrollRectView ScrollRect;
        private FancyPanelItemHandle ChildItem;
        private float TopBuffer;
        private float BottomBuffer;
        private float FocusTweenTime;
        private LeanTweenType FocusTweenType;

        private Action OnComplete;

        private int ActiveTweenUniqueId;
        private LTDescr ActiveTween;
        private float StartingVisiblePoint;
        private float TweenToFocusOnPoint;
        private bool TrackToTop;

        public static FancyScrollRectFocusTweener CreateOrReplace(FancyScrollRectView parent)
        {
            FancyScrollRectFocusTweener instance = parent.gameObject.GetComponent<FancyScrollRectFocusTweener>();
            if (instance != null)
            {
                // A reused instance only has its running tween cancelled. Its earlier OnComplete
                // is not called, and its old parameters stay until SetParameters overwrites them.
                instance.CancelTween();
                return instance;
            }

            FancyScrollRectFocusTweener component = parent.gameObject.AddComponent<FancyScrollRectFocusTweener>();
            component.ScrollRect = parent;
            return component;
        }

        public void SetParameters(FancyPanelItemHandle childItem, float topBuffer, float bottomBuffer, float tweenTime, LeanTweenType tweenType)
        {
            ChildItem = childItem;
            TopBuffer = topBuffer;
            BottomBuffer = bottomBuffer;
            FocusTweenTime = tweenTime;
            FocusTweenType = tweenType;
        }

        public void StartTween(Action onComplete)
        {
            OnComplete = onComplete;

            bool didNeedToScroll = FocusOnChildElement(ChildItem, TopBuffer, BottomBuffer);

            if (!didNeedToScroll)
            {
                // With nothing to scroll, the callback runs synchronously inside StartTween,
                // before the component destroys itself.
                onComplete();
                Cancel();
            }
        }

        public void Cancel()
        {
            CancelTween();
            Destroy(this);
        }

        private void CancelTween()
        {
            // Cancels only if the descriptor still carries the id recorded when this tween
            // started, so a descriptor that now holds a different id is left alone. Before any
            // tween starts, ActiveTween is null and nothing happens.
            if (ActiveTween != null && ActiveTween.uniqueId == ActiveTweenUniqueId)
            {
                ActiveTween.cancel();
            }
        }

        private bool FocusOnChildElement(FancyPanelItemHandle childItem, float topBuffer, float bottomBuffer)
        {
            float targetPosition;
            ScrollRectUtils.ScrollDir scrollDir = ScrollRect.GetScrollDirAndTargetToSeeChild(childItem, topBuffer, bottomBuffer, out targetPosition);

            if (scrollDir == ScrollRectUtils.ScrollDir.None)
            {
                return false;
            }

            // Down makes the top visible edge travel toward the target; any other scrolling
            // direction tracks the bottom visible edge.
            bool trackToTop = scrollDir == ScrollRectUtils.ScrollDir.Down;
            StartScrollerTween(trackToTop, targetPosition);

            return true;
        }

        private void StartScrollerTween(bool trackToTop, float tweenToTarget)
        {
            TrackToTop = trackToTop;
            TweenToFocusOnPoint = tweenToTarget;

            StartingVisiblePoint = TrackToTop ? ScrollRectUtils.GetCurrentHighestVisiblePoint(ScrollRect.ScrollRect) : ScrollRectUtils.GetCurrentLowestVisiblePoint(ScrollRect.ScrollRect);

            ActiveTween = TweenFactory.GetInstance().Value(gameObject, new Action<float>(UpdateScrollerTween), 0f, 1f, FocusTweenTime);
            ActiveTween.tweenType = FocusTweenType;
            ActiveTween.onComplete = new Action(FireCallbackAndComplete);
            ActiveTweenUniqueId = ActiveTween.uniqueId;
        }

        private void UpdateScrollerTween(float tweenAmount)
        {
            // Both endpoints are recomputed on every update from the current scroller sizes.
            // Example: range 600, tracking the top from point 300 to 100 gives from 0.5 and to
            // about 0.833, so an amount of 0.5 gives about 0.667.
            float toPosition = TrackToTop ? ScrollRectUtils.GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect.ScrollRect, TweenToFocusOnPoint) : ScrollRectUtils.GetMaximumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect.ScrollRect, TweenToFocusOnPoint);
            float fromPosition = TrackToTop ? ScrollRectUtils.GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect.ScrollRect, StartingVisiblePoint) : ScrollRectUtils.GetMaximumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect.ScrollRect, StartingVisiblePoint);
            float newY = fromPosition + (toPosition - fromPosition) * tweenAmount;
            // The clamp keeps the position in 0..1 if the eased amount or a point near the content
            // ends would push it outside.
            ScrollRect.ScrollRect.verticalNormalizedPosition = Mathf.Clamp(newY, 0f, 1f);
        }

        private void FireCallbackAndComplete()
        {
            // Runs from the tween's onComplete. The component is destroyed afterwards, so the next
            // focus on this scroller goes through CreateOrReplace adding a fresh one.
            OnComplete();
            Destroy(this);
        }
    }
}
