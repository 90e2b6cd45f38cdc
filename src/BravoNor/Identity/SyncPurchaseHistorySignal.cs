using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Syncs the purchase history summary with the server.
	/// </summary>
	public class SyncPurchaseHistorySignal : Signal<SyncRequest>
	{
	}
}
