/*
 * Authoring component that turns a quest GameObject into a QuestConfig, which ToJsonObject also
 * returns. Reward tiers become their enum ordinals. Each QuestEventDataComponent on the same
 * object adds one event to the config.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Quests;
using BravoNor.Utilities;
using UnityEngine;
namespace BravoNor.Quests
{
	public class QuestComponent : MonoBehaviour, JsonEnabledAssetProcessor, LocalizedStringGenerator, QuestDataConverter
	{
		public string QuestId;
		
		public string Title;
		
		public string Description;
		
		public List<QuestComponent.RewardTierType> RewardTiers;
		
		public FactionType RelevantFactions;
		
		public QuestComponent()
		{
		}
		
		public QuestConfig ToQuestConfig()
		{
			// Tiers are stored as ints by declaration order: Gems1 is 0, Sparks is 10 and Pack is
			// 13. Inserting or reordering enum members therefore changes which tier a stored
			// number means.
			List<int> list = new List<int>();
			foreach (QuestComponent.RewardTierType rewardTierType in RewardTiers)
			{
				list.Add((int)rewardTierType);
			}
			// The config's QuestId comes from the GameObject name (base.name), not from the
			// QuestId field, and each event below is given that same name.
			QuestConfig questConfig = new QuestConfig
			{
				QuestId = base.name,
				Title = Title,
				Description = Description,
				RewardTiers = list,
				RelevantFactions = RelevantFactions
			};
			QuestEventDataComponent[] components = base.GetComponents<QuestEventDataComponent>();
			foreach (QuestEventDataComponent questEventDataComponent in components)
			{
				QuestEventConfig questEventConfig = questEventDataComponent.ToQuestEventConfig();
				questEventConfig.QuestId = base.name;
				questConfig.QuestEvents.Add(questEventConfig);
			}
			return questConfig;
		}
		
		public void GenerateStrings(LocalizedStringWriter writer)
		{
		}
		
		public object ToJsonObject()
		{
			return ToQuestConfig();
		}
		
		public enum RewardTierType
		{
			Gems1,
			Gems2,
			Gems3,
			Gems4,
			Gems5,
			Gems6,
			FeatureDeckEdit,
			FeatureMulligan,
			FeaturePlantHero,
			FeaturePlantHq,
			Sparks,
			FeatureZombieHero,
			FeatureZombieHq,
			Pack,
			T14,
			T15,
			T16,
			T17,
			T18,
			T19,
			T20,
			T21,
			T22,
			T23,
			T24
		}
	}
}
