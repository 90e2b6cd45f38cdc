/*
 * Payload-free strange Signal, dispatched by HideNetworkRequestSpinnerCommand with no arguments.
 */
using strange.extensions.signal.impl;

namespace BravoNor.NetworkRequest {
	public class HideForegroundNetworkRequestSpinnerSignal : Signal
	{
	}
}
