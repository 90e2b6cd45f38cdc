/*
 * Adds three debug menu entries under UI/Network Spinner that dispatch the injected spinner
 * signals. One entry shows the foreground spinner, one shows the background spinner, and one hides
 * both. AddEntries needs an instance whose four signals have been injected.
 */
using BravoNor.Utilities;
using BravoNor.NetworkRequest;

namespace BravoNor.UI
{
	public class UIDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject]
		public ShowForegroundNetworkRequestSpinnerSignal ShowForegroundNetworkRequestSpinnerSignal { private get; set; }

		[Inject]
		public ShowBackgroundNetworkRequestSpinnerSignal ShowBackgroundNetworkRequestSpinnerSignal { private get; set; }

		[Inject]
		public HideForegroundNetworkRequestSpinnerSignal HideForegroundNetworkRequestSpinnerSignal { private get; set; }

		[Inject]
		public HideBackgroundNetworkRequestSpinnerSignal HideBackgroundNetworkRequestSpinnerSignal { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{			
			entrySet.AddActionEntry("UI/Network Spinner/Show Foreground DL Spinner", () =>
			{
				ShowForegroundNetworkRequestSpinnerSignal.Dispatch();
			});

			entrySet.AddActionEntry("UI/Network Spinner/Show Background DL Spinner", () =>
			{
				ShowBackgroundNetworkRequestSpinnerSignal.Dispatch();
			});


			entrySet.AddActionEntry("UI/Network Spinner/Hide Spinners", () =>
			{
				// Both hide signals are sent regardless of which spinner is showing, background
				// first.
				HideBackgroundNetworkRequestSpinnerSignal.Dispatch();
				HideForegroundNetworkRequestSpinnerSignal.Dispatch();
			});
		}
	}
}
