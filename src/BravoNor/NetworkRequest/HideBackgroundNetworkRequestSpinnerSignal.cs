/*
 * Payload-free strange Signal; its own type lets injection bind listeners separately.
 */
using strange.extensions.signal.impl;

namespace BravoNor.NetworkRequest {
	public class HideBackgroundNetworkRequestSpinnerSignal : Signal
	{
	}
}
