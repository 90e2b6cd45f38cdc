/*
 * Applies the shard data and fades the view when its count is exactly 0.
 */
using UnityEngine;

namespace BravoNor.UI
{
    public class FancyHeroShardWidgetViewAdapter : ViewDataAdapter<FancyHeroShardWidgetView, FancyHeroShardWidgetData>
    {
        public void Apply(FancyHeroShardWidgetView view, ref FancyHeroShardWidgetData data)
        {
            view.SetVisible(data.Showing);
            view.SetText(data.Count);
            view.SetSpriteForCurrency(data.HeroShardId);
            view.SetFaded(data.Count == 0);
        }
    }
}
