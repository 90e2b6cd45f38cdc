using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Asks for the message telling the player that syncing needs a connection.
	/// </summary>
	public class ShowOnlineRequiredForServerSyncMessageSignal : Signal
	{
	}
}
