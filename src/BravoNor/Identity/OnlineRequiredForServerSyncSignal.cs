using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Dispatched when a sync with the server could not be made for want of a connection.
	/// </summary>
	public class OnlineRequiredForServerSyncSignal : Signal
	{
	}
}
