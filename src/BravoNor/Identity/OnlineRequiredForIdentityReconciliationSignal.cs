using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Dispatched when the data to choose between identities could not be fetched offline.
	/// </summary>
	public class OnlineRequiredForIdentityReconciliationSignal : Signal
	{
	}
}
