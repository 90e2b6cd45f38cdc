/*
 * Strange signal carrying an int gem amount that GemCounterViewMediator adds to its counter's
 * target.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class AnimateGemIncreaseSignal : Signal<int>
	{

	}
}
