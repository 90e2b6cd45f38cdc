/*
 * Interstitial coordinator states; Idle is the default value, zero.
 */
namespace BravoNor.Draper
{
	public enum InterstitialCoordinatorState
	{
		Idle,
		LoadingToWait,
		LoadingToShow,
		LoadedAndWaiting
	}
}
