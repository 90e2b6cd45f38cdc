/*
 * Strange signal type carrying no data; dispatching it simply notifies its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class DeactivateTargetToolTipHintSignal : Signal
	{

	}
}
