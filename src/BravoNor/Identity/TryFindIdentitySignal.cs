using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Asks to try again to find the player's identity.
	/// </summary>
	public class TryFindIdentitySignal : Signal
	{
	}
}
