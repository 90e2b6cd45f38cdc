using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Syncs the player inventory with the server.
	/// </summary>
	public class SyncPlayerInventorySignal : Signal<SyncRequest>
	{
	}
}
