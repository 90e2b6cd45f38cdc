/*
 * Animates a standard ScrollRect until a child RectTransform is visible with top and bottom
 * margins, then invokes a callback and destroys itself. Call CreateOrReplace, then SetParameters,
 * then StartTween. StartTween uses ScrollRectUtils to pick a direction and a content-space target;
 * it completes immediately when none is needed. Otherwise each update of the tween lerps the
 * normalized position between the tracked edge's start and target.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BravoNor.Utilities;

namespace BravoNor.UI
{
    /// <summary>
    /// Handles tweening the given scroller to focus on a target child. Created via factory method (current/replace) on the scroller
    /// that you want to focus. Parent scroll must be vertical.
    /// </summary>
    public class ScrollRectFocusTweener : UIBehaviour
    {
        private ScrollRect ScrollRect;
        private RectTransform ChildRectTransform;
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

        public static ScrollRectFocusTweener CreateOrReplace(ScrollRect parent)
        {
            ScrollRectFocusTweener instance = parent.gameObject.GetComponent<ScrollRectFocusTweener>();
            if (instance != null)
            {
                // Reuse cancels only the tween. The prior callback is dropped without being
                // called, and the stored scroller stays as it was.
                instance.CancelTween();
                return instance;
            }

            ScrollRectFocusTweener component = parent.gameObject.AddComponent<ScrollRectFocusTweener>();
            component.ScrollRect = parent;
            return component;
        }

        public void SetParameters(RectTransform childRectTransform, float topBuffer, float bottomBuffer, float tweenTime, LeanTweenType tweenType)
        {
            ChildRectTransform = childRectTransform;
            TopBuffer = topBuffer;
            BottomBuffer = bottomBuffer;
            FocusTweenTime = tweenTime;
            FocusTweenType = tweenType;
        }

        public void StartTween(Action onComplete)
        {
            OnComplete = onComplete;

            bool didNeedToScroll = FocusOnChildElement(ChildRectTransform, TopBuffer, BottomBuffer);

            if (!didNeedToScroll)
            {
                // The callback fires before Cancel destroys the component, synchronously within
                // this call.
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
            // The recorded id must still match, so a descriptor that now reports another id is not
            // cancelled. A null ActiveTween, before any start, is skipped.
            if (ActiveTween != null && ActiveTween.uniqueId == ActiveTweenUniqueId)
            {
                ActiveTween.cancel();
            }
        }

        private bool FocusOnChildElement(RectTransform child, float topBuffer, float bottomBuffer)
        {
            float targetPosition;
            ScrollRectUtils.ScrollDir scrollDir = ScrollRectUtils.GetScrollDirAndTargetToSeeChild(ScrollRect, child, topBuffer, bottomBuffer, out targetPosition);

            if (scrollDir == ScrollRectUtils.ScrollDir.None)
            {
                return false;
            }

            // Down means the child's margin-adjusted top lies above the view, so the top visible
            // edge moves to it. Up tracks the bottom edge toward the margin-adjusted child bottom.
            bool trackToTop = scrollDir == ScrollRectUtils.ScrollDir.Down;
            StartScrollerTween(trackToTop, targetPosition);

            return true;
        }

        private void StartScrollerTween(bool trackToTop, float tweenToTarget)
        {
            TrackToTop = trackToTop;
            TweenToFocusOnPoint = tweenToTarget;

            // The start is taken on the same edge as the target. Example: content 1000, viewport
            // 400, position 0.5 gives highest visible 300 and lowest 700.
            StartingVisiblePoint = TrackToTop ? ScrollRectUtils.GetCurrentHighestVisiblePoint(ScrollRect) : ScrollRectUtils.GetCurrentLowestVisiblePoint(ScrollRect);

            ActiveTween = TweenFactory.GetInstance().Value(gameObject, new Action<float>(UpdateScrollerTween), 0f, 1f, FocusTweenTime);
            ActiveTween.tweenType = FocusTweenType;
            ActiveTween.onComplete = new Action(FireCallbackAndComplete);
            ActiveTweenUniqueId = ActiveTween.uniqueId;
        }

        private void UpdateScrollerTween(float tweenAmount)
        {
            // Endpoints are recomputed from current sizes on each update. Tracking the top from
            // 300 to 100 with range 600 interpolates 0.5 toward about 0.833.
            float toPosition = TrackToTop ? ScrollRectUtils.GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, TweenToFocusOnPoint) : ScrollRectUtils.GetMaximumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, TweenToFocusOnPoint);
            float fromPosition = TrackToTop ? ScrollRectUtils.GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, StartingVisiblePoint) : ScrollRectUtils.GetMaximumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, StartingVisiblePoint);
            float newY = fromPosition + (toPosition - fromPosition) * tweenAmount;
            // The clamp holds the result in 0..1 when easing overshoots or a point lies past the
            // scrollable range.
            ScrollRect.verticalNormalizedPosition = Mathf.Clamp(newY, 0f, 1f);
        }

        private void FireCallbackAndComplete()
        {
            OnComplete();
            Destroy(this);
        }
    }
}
