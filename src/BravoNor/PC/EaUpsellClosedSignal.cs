using strange.extensions.signal.impl;

namespace BravoNor.PC
{
	/// <summary>
	/// Dispatched when the account-link prompt closes; ShowDrateDorUpsellCommand listens once to
	/// release.
	/// </summary>
	public class EaUpsellClosedSignal : Signal
	{
		public EaUpsellClosedSignal()
		{
		}
	}
}
