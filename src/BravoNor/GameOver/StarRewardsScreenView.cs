using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Shows the ranked stars won or lost in a game, and a rank-up or tier-up when there is one.
	/// The templates take the star count; the prefab sets them, SetTemplateText replaces them.
	/// </summary>
	public class StarRewardsScreenView : View
	{
		public Signal DismissButtonSignal = new Signal();

		public string StarsGainedTemplate = "{0}";
		public string StarsLostTemplate = "{0}";
		public string TierReachedTemplate = string.Empty;

		public string StarChangeText { get; private set; }
		public string TierText { get; private set; }
		public bool IsShowingRankUp { get; private set; }

		public void SetTemplateText(string starsGained, string starsLost, string tierReached)
		{
			StarsGainedTemplate = starsGained;
			StarsLostTemplate = starsLost;
			TierReachedTemplate = tierReached;
		}

		/// <summary>
		/// Stars gained count the streak stars with them; a loss shows the count without its sign.
		/// </summary>
		public void AnimateRankUpSequence(IStarRewardsCalculator calculator)
		{
			gameObject.SetActive(true);
			int stars = calculator.StarsToGain + calculator.StreakStarsToGain;
			StarChangeText = stars >= 0
				? string.Format(StarsGainedTemplate, stars)
				: string.Format(StarsLostTemplate, -stars);
			IsShowingRankUp = calculator.WillRankUp;
			TierText = calculator.WillTierUp ? TierReachedTemplate : string.Empty;
		}

		public void Hide()
		{
			StarChangeText = string.Empty;
			TierText = string.Empty;
			IsShowingRankUp = false;
			gameObject.SetActive(false);
		}

		public void HandleDismissButtonClicked()
		{
			DismissButtonSignal.Dispatch();
		}
	}
}
