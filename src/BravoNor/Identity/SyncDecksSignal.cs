using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Syncs the decks with the server.
	/// </summary>
	public class SyncDecksSignal : Signal<SyncRequest>
	{
	}
}
