using BravoNor.Core.Services;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	/// <summary>
	/// PvP players play as they are: no difficulty is applied.
	/// </summary>
	public class NullDynamicDifficultyService : DynamicDifficultyService
	{
		public void ModifyPlayerData(PlayerInitializationData playerData)
		{
		}
	}
}
