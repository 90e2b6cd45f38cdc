namespace BravoNor.Core.Services
{
	/// <summary>
	/// Finds the difficulty config whose Elo range holds a rating.
	/// </summary>
	public interface DynamicDifficultyDataService
	{
		DynamicDifficultyConfig GetDifficultyConfig(int playerElo);
	}
}
