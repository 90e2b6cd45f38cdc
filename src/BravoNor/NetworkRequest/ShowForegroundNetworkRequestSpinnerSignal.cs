/*
 * Payload-free strange Signal, dispatched by ShowNetworkRequestSpinnerCommand with no arguments.
 */
using strange.extensions.signal.impl;

namespace BravoNor.NetworkRequest {
	public class ShowForegroundNetworkRequestSpinnerSignal : Signal
	{
	}
}
