using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	public class IdentityChangedSignal : Signal
	{
	}
}
