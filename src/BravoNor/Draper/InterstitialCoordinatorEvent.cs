/*
 * Inputs to the interstitial coordinator: load requests and results, show requests, and disable.
 */
namespace BravoNor.Draper
{
	public enum InterstitialCoordinatorEvent
	{
		LoadRequested,
		LoadSucceeded,
		LoadFailed,
		ShowRequested,
		ShowIfReadyRequested,
		DisableRequested
	}
}
