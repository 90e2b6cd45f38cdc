using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Dispatched when no identity could be had for want of a connection.
	/// </summary>
	public class OnlineRequiredForIdentitySignal : Signal
	{
	}
}
