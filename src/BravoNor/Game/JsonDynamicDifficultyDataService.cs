/*
 * Picks the difficulty config whose Elo range contains the player's Elo, from one list asset that
 * the base class caches.
 */
namespace BravoNor.Game {

	using BravoNor.Core.Services;
	using System.Collections.Generic;

	public class JsonDynamicDifficultyDataService : JsonDataService<List<DynamicDifficultyConfig>>, DynamicDifficultyDataService {

		public DynamicDifficultyConfig GetDifficultyConfig(int playerElo) {
			List<DynamicDifficultyConfig> configList = GetData("DefaultDynamicDifficultyAsset");
			foreach (var config in configList) {
				// Both bounds are inclusive, and the first match in list order wins. With no match
				// the result is null.
				if (config.MinEloRange <= playerElo && playerElo <= config.MaxEloRange) {
					return config;
				}
			}
			return null;
		}

		protected override string GetRelativePath() {
			return "DataAssets/DynamicDifficulty/";
		}
	}
}
