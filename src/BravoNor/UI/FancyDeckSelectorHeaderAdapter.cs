/*
 * Copies every field of a header data value onto the matching header view setter in one pass. The
 * availability step recolours both badge roots whether or not SetMultiplierCount left them active.
 */
using BravoNor.Common;

using UnityEngine;

namespace BravoNor.UI
{
	public class FancyDeckSelectorHeaderAdapter : ViewDataAdapter<FancyDeckSelectorHeaderView, FancyDeckSelectorHeaderData>
	{
		public void Apply(FancyDeckSelectorHeaderView view, ref FancyDeckSelectorHeaderData data)
		{
			view.SetHeroIcon(data.HeroSprite);
			view.SetHeroName(data.HeroName);
			view.SetClassIcons(data.FirstClassSprite, data.SecondClassSprite);
			view.SetMultiplierCount(data.NumEventMatches, data.EventMultiplier);
			view.SetLocked(data.IsLocked);
			view.SetHidden(data.Hidden);
			view.SetDesaturated(data.IsDesaturated);
			view.SetMultiplierAvailability(data.MultiplierIsAvailable);
		}
	}
}
