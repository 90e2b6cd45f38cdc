using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// The blocking screen shown while no identity can be had offline; its one button retries.
	/// </summary>
	public class OnlineRequiredForIdentityView : View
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
