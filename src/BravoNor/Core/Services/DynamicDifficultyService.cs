using BravoNor.Core.Utilities;

namespace BravoNor.Core.Services
{
	/// <summary>
	/// Adjusts a player's setup data to the difficulty chosen for that player.
	/// </summary>
	public interface DynamicDifficultyService
	{
		void ModifyPlayerData(PlayerInitializationData playerData);
	}
}
