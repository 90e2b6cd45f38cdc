/*
 * Pooled panel item for a hero shard widget. It binds a FancyHeroShardWidgetView and relays that
 * view's five signals through its own signals while a view is bound.
 */
using BravoNor.UI;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI
{
    public class FancyHeroShardWidgetItem : FancyPanelPooledItemFromAdapter<FancyHeroShardWidgetView, FancyHeroShardWidgetData, FancyHeroShardWidgetViewAdapter>
    {
        public Signal OnWidgetTappedSignal = new Signal();
        public Signal OnWidgetLongPressSignal = new Signal();
        public Signal OnDeleteButtonTappedSignal = new Signal();
        public Signal OnTopButtonTappedSignal = new Signal();
        public Signal OnBottomButtonTappedSignal = new Signal();
        
        public FancyHeroShardWidgetItem(FancyHeroShardWidgetData data, FancyPanelItemPool pool)
            : base(data, pool)
        {
        }
        
        /// <summary>
        /// base.Bind must run first so GetBoundView returns the newly bound view for subscribing.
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
        /// Unsubscribes the delegates added in Bind, so a view reused by another item stops firing
        /// this item's signals.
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
