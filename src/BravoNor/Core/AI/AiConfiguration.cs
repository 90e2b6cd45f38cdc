namespace BravoNor.Core.AI
{
	/// <summary>
	/// Limits and switches of the computer player's search.
	/// </summary>
	public interface AiConfiguration
	{
		int GetMaxSimulationDepthForScoredPlays();
		int GetMaxSimulationDepthForScoredTargeting();
		int GetNumberOfTurnsToFinishBeforeScoringPlays();
		int GetNumberOfTurnsToFinishBeforeScoringTargets();
		bool ReserveSurpriseCards();
		bool IsDeckStrippingEnabled();
		float GetSecondsBeforeAbortingCalculation();
		int GetMaxPlaysToLookAhead();
	}
}
