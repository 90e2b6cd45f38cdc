/*
 * Reads FeatureUnlockQuestProgression JSON by id from DataAssets/Quests/.
 */
namespace BravoNor.Game {

	using BravoNor.Quests;

	public class JsonFeatureUnlockQuestDataService : JsonDataService<FeatureUnlockQuestProgression> {

		protected override string GetRelativePath() {
			return "DataAssets/Quests/";
		}
	}
}
