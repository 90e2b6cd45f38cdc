using System.Collections.Generic;
using BravoNor.Core.Services;

namespace BravoNor.Game
{
	/// <summary>
	/// The difficulty config chosen for each player of the game, by player id.
	/// </summary>
	public class DynamicDifficultyConfigMap
	{
		private readonly Dictionary<string, DynamicDifficultyConfig> Configs = new Dictionary<string, DynamicDifficultyConfig>();

		public void SetConfigForPlayer(string playerId, DynamicDifficultyConfig config)
		{
			Configs[playerId] = config;
		}

		/// <summary>
		/// Null for a player with no config.
		/// </summary>
		public DynamicDifficultyConfig GetConfigForPlayer(string playerId)
		{
			DynamicDifficultyConfig config;
			Configs.TryGetValue(playerId, out config);
			return config;
		}
	}
}
