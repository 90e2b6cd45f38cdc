/*
 * Inspector component whose one setting, the number of games to play, becomes a
 * FeatureUnlockQuestEventConfig, where that number is also the goal.
 */
using UnityEngine;

namespace BravoNor.Quests
{
	[AddComponentMenu("Quest - Feature Unlock")]
	public class FeatureUnlockQuestEventComponent : QuestEventDataComponent
	{
		public int GamesPlayedToFulfill;

		public override QuestEventConfig ToQuestEventConfig()
		{
			var featureUnlockConfig = new FeatureUnlockQuestEventConfig
			{
				GamesPlayedToFulfill = GamesPlayedToFulfill
			};

			return featureUnlockConfig;
		}
	}
}
