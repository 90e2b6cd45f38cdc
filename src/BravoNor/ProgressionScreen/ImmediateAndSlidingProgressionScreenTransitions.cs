/*
 * Moves the progression screen from its current map to the next one, either by swapping at once or
 * by sliding both maps sideways with a divider between them. Both classes read and write one
 * shared ProgressionScreenState: the caller fills NextScreen, then calls SetupNextScreen to parent
 * and place it, then Start. On completion the old CurrentScreen is destroyed, NextScreen becomes
 * CurrentScreen, NextScreen is cleared, IsTransitioning is set false and the completion signal is
 * dispatched. The sliding variant does that swap only after all three of its tweens have
 * completed.
 */
using System.Collections.Generic;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.ProgressionScreen
{
    /// <summary>
    /// Swaps maps within a single Start call, with no animation.
    /// </summary>
    public class ImmediateProgressionScreenTransition : ProgressionScreenTransition
    {
        private readonly ProgressionScreenState ScreenState;
        private readonly Signal OnCompleteSignal;

        public ImmediateProgressionScreenTransition(ProgressionScreenState state, Signal completeSignal)
        {
            ScreenState = state;
            OnCompleteSignal = completeSignal;
        }

        public void SetupNextScreen()
        {
            // The new map is parented at the attach point's origin with unit scale, so it lands
            // where the old map sits.
            ScreenState.NextScreen.transform.parent = ScreenState.ScreenAttachPoint.transform;
            ScreenState.NextScreen.transform.localScale = Vector3.one;
            ScreenState.NextScreen.transform.localPosition = Vector3.zero;
        }

        public void Start()
        {
            if (null != ScreenState.CurrentScreen)
            {
                GameObject.Destroy(ScreenState.CurrentScreen);
                ScreenState.CurrentScreen = null;
            }

            ScreenState.CurrentScreen = ScreenState.NextScreen;
            ScreenState.NextScreen = null;
            ScreenState.IsTransitioning = false;
            // Dispatched synchronously, so listeners run inside Start after the state has already
            // been swapped.
            OnCompleteSignal.Dispatch();
        }
    }

    public class SlidingProgressionScreenTransition : ProgressionScreenTransition
    {
        private readonly ProgressionScreenState ScreenState;
        /// <summary>
        /// Sign of the slide, 1 or -1 as the view builds it; positive places the incoming map on
        /// the positive local x side.
        /// </summary>
        private readonly int Direction;
        private readonly Signal OnCompleteSignal;
        private readonly TweenFactory TweenFactory = TweenFactory.GetInstance();
        /// <summary>
        /// Tweens not yet completed; the screen swap happens when this list empties.
        /// </summary>
        private readonly List<LTDescr> RunningTweens = new List<LTDescr>();

        public SlidingProgressionScreenTransition(ProgressionScreenState state, int direction, Signal completeSignal)
        {
            ScreenState = state;
            Direction = direction;
            OnCompleteSignal = completeSignal;
        }

        public void SetupNextScreen()
        {
            // The next map starts half a screen away on the side given by Direction: with
            // ScreenWidth 25 and Direction 1 it starts at x = 12.5 and slides to 0.
            Vector3 position = new Vector3(ScreenState.ScreenWidth * 0.5f * Direction, 0f, 0f);
            ScreenState.NextScreen.transform.parent = ScreenState.ScreenAttachPoint.transform;
            ScreenState.NextScreen.transform.localScale = Vector3.one;
            ScreenState.NextScreen.transform.localPosition = position;
        }

        public void Start()
        {
            AnimateCurrentScreen();
            AnimateNextScreen();
            AnimateDivider();
        }

        private void AnimateNextScreen()
        {
            var tween = TweenFactory.MoveLocalX(ScreenState.NextScreen, 0, ScreenState.TransitionTime);
            SetupTween(tween);
        }

        private void AnimateCurrentScreen()
        {
            // The current map slides the opposite way by the same half width, to -12.5 in the
            // example above.
            var tween = TweenFactory.MoveLocalX(ScreenState.CurrentScreen,
                ScreenState.ScreenWidth * 0.5f * Direction * -1, ScreenState.TransitionTime);
            SetupTween(tween);
        }

        private void AnimateDivider()
        {
            Vector3 position = ScreenState.TransitionDivider.transform.localPosition;
            // The divider goes from a quarter width on the incoming side to a quarter width on the
            // other side, keeping y and z: 6.25 to -6.25 for width 25 and direction 1.
            position.x = ScreenState.ScreenWidth * 0.25f * Direction;
            ScreenState.TransitionDivider.transform.localPosition = position;
            ScreenState.TransitionDivider.SetActive(true);

            float endPositionX = ScreenState.ScreenWidth * 0.25f * Direction * -1;
            var tween = TweenFactory.MoveLocalX(ScreenState.TransitionDivider, endPositionX, ScreenState.TransitionTime);
            SetupTween(tween);
        }

        private void SetupTween(LTDescr tween)
        {
            tween.setEase(ScreenState.TransitionEase);
            // The tween passes itself as the completion parameter, so OnComplete can remove that
            // exact entry from RunningTweens.
            tween.onCompleteObject = OnComplete;
            tween.onCompleteParam = tween;
            RunningTweens.Add(tween);
        }

        /// <summary>
        /// Cancels every tracked tween and empties the list; the swap in OnComplete is not
        /// performed here, so CurrentScreen, NextScreen and IsTransitioning keep their values.
        /// </summary>
        public void Cancel()
        {
            foreach (LTDescr tween in RunningTweens)
            {
                tween.cancel();
            }
            RunningTweens.Clear();
        }

        private void OnComplete(object tween)
        {
            RunningTweens.Remove((LTDescr)tween);
            // Only the last of the three completions does the swap, so the old map stays until
            // every tween has ended.
            if (RunningTweens.Count == 0)
            {
                UnityEngine.GameObject.Destroy(ScreenState.CurrentScreen);
                ScreenState.CurrentScreen = ScreenState.NextScreen;
                ScreenState.NextScreen = null;
                ScreenState.TransitionDivider.SetActive(false);
                ScreenState.IsTransitioning = false;
                OnCompleteSignal.Dispatch();
            }
        }
    }
}
