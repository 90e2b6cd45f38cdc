/*
 * Payload-free strange Signal; a distinct type so listeners can be bound to it alone.
 */
using strange.extensions.signal.impl;

namespace BravoNor.NetworkRequest {
	public class HideScreenBlockingNetworkRequestSpinnerSignal : Signal
	{
	}
}
