using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Syncs the PvP data with the server.
	/// </summary>
	public class SyncPvPSignal : Signal<SyncRequest>
	{
	}
}
