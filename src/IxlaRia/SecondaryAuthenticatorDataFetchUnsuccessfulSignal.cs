using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class SecondaryAuthenticatorDataFetchUnsuccessfulSignal : Signal
	{
	}
}
