/*
 * Payload-free strange Signal; its own type lets listeners bind to it alone.
 */
using strange.extensions.signal.impl;

namespace BravoNor.NetworkRequest {
	public class ShowBackgroundNetworkRequestSpinnerSignal : Signal
	{
	}
}
