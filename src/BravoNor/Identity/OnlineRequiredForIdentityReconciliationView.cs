using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// The blocking screen shown while the data to choose an identity cannot be fetched offline; its one button retries.
	/// </summary>
	public class OnlineRequiredForIdentityReconciliationView : View
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		public readonly Signal RetryClickedSignal = new Signal();

		public void HandleRetryClicked()
		{
			RetryClickedSignal.Dispatch();
		}

		/// <summary>
		/// Pops the top screen, which is this one while it shows.
		/// </summary>
		public void Close()
		{
			ScreenLoader.PopScreen();
		}
	}
}
