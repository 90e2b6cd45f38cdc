using BravoNor.Core.Services;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	/// <summary>
	/// The difficulty of a PvE opponent is chosen per game (DynamicDifficultyConfigMap) and acts
	/// through the Elo bonus of its config; the config holds nothing that changes a player's setup
	/// data, so the data is left as it is.
	/// </summary>
	public class PveDynamicDifficultyService : DynamicDifficultyService
	{
		public void ModifyPlayerData(PlayerInitializationData playerData)
		{
		}
	}
}
