/*
 * Strange signal type whose dispatch passes a single int argument to every listener.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class ActivateTargetToolTipHintSignal : Signal<int>
	{
	}
}
