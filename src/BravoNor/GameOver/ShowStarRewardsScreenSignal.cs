/*
 * A payload-free strange signal; dispatching it runs whatever is bound to it.
 */
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
	public class ShowStarRewardsScreenSignal : Signal
	{
	}
}
