using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Syncs the user (tags and dates) with the server.
	/// </summary>
	public class SyncUserSignal : Signal<SyncRequest>
	{
	}
}
