/*
 * Contract for loading interstitials by placement, showing one now if ready or when ready, and
 * preventing showing overall or per placement.
 */
using LanroNix.DraperClient;

namespace BravoNor.Draper
{
	public interface HeroesDraperInterstitialCoordinator
	{
		void Load(string placementName);

		void PreventShowing();

		void PreventShowingPlacement(string placementName);

		void ShowIfReady(ShowCompletedDelegate adCompleteCallback = null);

		void ShowWhenReady();
	}
}
