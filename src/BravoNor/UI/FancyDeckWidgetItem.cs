/*
 * Pairs a pooled panel item holding FancyDeckWidgetData with whichever FancyDeckWidgetView it is
 * currently bound to. Bind subscribes the item's own signals to the view's signals, and Unbind
 * removes them again. Listeners attached to the item therefore keep working while pooled views are
 * recycled between items. The tween and animation helpers act only while a view is bound.
 */
using strange.extensions.signal.impl;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.UI
{
    public class FancyDeckWidgetItem : FancyPanelPooledItemFromAdapter<FancyDeckWidgetView, FancyDeckWidgetData, FancyDeckWidgetViewAdapter>
    {
        public Signal OnWidgetTappedSignal = new Signal();
        public Signal OnWidgetLongPressSignal = new Signal();
        public Signal OnDeleteButtonTappedSignal = new Signal();
        public Signal OnTopButtonTappedSignal = new Signal();
        public Signal OnBottomButtonTappedSignal = new Signal();

        public FancyDeckWidgetItem(FancyDeckWidgetData data, FancyPanelItemPool pool)
            : base(data, pool)
        {
        }


        /// <summary>
        /// Does nothing when no view is bound. The tween's goal comes from the item's data, not
        /// from a parameter, so initialValue and finalValue are measured against RecipeGoal (for
        /// example 40).
        /// </summary>
        public void StartProgressBarTween(float tweenTime, LeanTweenType tweenType, int initialValue, int finalValue)
        {
            var boundView = GetBoundView();
            if (boundView == null)
            {
                return;
            }

            boundView.RecipeProgressBar.StartProgressTween(new HeroesProgressBar.AnimationData
            {
                TweenAnimationTime = tweenTime, TweenType = tweenType, InitialProgress = initialValue,
                FinalProgress = finalValue, Goal = Data.RecipeGoal
            });
        }

        /// <summary>
        /// Does nothing when no view is bound. Otherwise it passes the trigger name to the view's
        /// Animator.
        /// </summary>
        public void PlayAnimation(string animTrigger)
        {
            var boundView = GetBoundView();
            if (boundView == null)
            {
                return;
            }

            boundView.SetAnimatorTrigger(animTrigger);
        }
        
        /// <summary>
        /// base.Bind runs first, so GetBoundView returns the view just bound. Each view signal then
        /// forwards to the matching item signal.
        /// </summary>
        public override void Bind(RectTransform instance)
        {
            base.Bind(instance);

            var view = GetBoundView();
            view.OnTappedSignal.AddListener(OnWidgetTappedSignal.Dispatch);
            view.OnLongPressSignal.AddListener(OnWidgetLongPressSignal.Dispatch);
            view.OnDeleteButtonTappedSignal.AddListener(OnDeleteButtonTappedSignal.Dispatch);
            view.OnTopButtonTappedSignal.AddListener(OnTopButtonTappedSignal.Dispatch);
            view.OnBottomButtonTappedSignal.AddListener(OnBottomButtonTappedSignal.Dispatch);
        }
        
        /// <summary>
        /// Removes the same forwarding delegates added in Bind, so a recycled view no longer
        /// dispatches this item's signals.
        /// </summary>
        public override void Unbind(RectTransform instance)
        {
            base.Unbind(instance);
            
            var view = GetBoundView();
            view.OnTappedSignal.RemoveListener(OnWidgetTappedSignal.Dispatch);
            view.OnLongPressSignal.RemoveListener(OnWidgetLongPressSignal.Dispatch);
            view.OnDeleteButtonTappedSignal.RemoveListener(OnDeleteButtonTappedSignal.Dispatch);
            view.OnTopButtonTappedSignal.RemoveListener(OnTopButtonTappedSignal.Dispatch);
            view.OnBottomButtonTappedSignal.RemoveListener(OnBottomButtonTappedSignal.Dispatch);
        }
    }
}
