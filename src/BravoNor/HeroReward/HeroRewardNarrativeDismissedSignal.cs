/*
 * Parameterless signal dispatched when the hero-selected narrative completes or is skipped.
 */
using strange.extensions.signal.impl;

namespace BravoNor.HeroReward
{
	public class HeroRewardNarrativeDismissedSignal : Signal
	{}
}
