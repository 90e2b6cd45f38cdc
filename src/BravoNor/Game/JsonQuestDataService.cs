/*
 * Resolves quests from two sources, the definition service first and the legacy config service
 * second. It caches existence checks and loaded configs per quest id.
 */
namespace BravoNor.Game {

	using BravoNor.Quests;

	using System.Collections.Generic;

	public class JsonQuestDataService : QuestDataService {

		[Inject]
		public QuestConfigDataService LegacyDataService { private get; set; }

		[Inject]
		public QuestDefinitionDataService DataService { private get; set; }

		private readonly Dictionary<string, bool> ExistanceCache = new Dictionary<string, bool>();
		private readonly Dictionary<string, QuestConfig> QuestConfigCache = new Dictionary<string, QuestConfig>();

		public bool Exists( string questId ) {
			if (!ExistanceCache.ContainsKey(questId)) {
				// The result is cached whether true or false, so later changes in either source
				// are not seen for that id.
				ExistanceCache.Add(questId, DataService.Exists(questId) || LegacyDataService.Exists(questId));
			}

			return ExistanceCache[questId];
		}

		public QuestConfig GetQuest( string questId ) {

			if (!QuestConfigCache.ContainsKey(questId)) {
				// The definition service wins when it has the quest; otherwise the legacy
				// service's result is cached.
				QuestConfigCache.Add(questId, DataService.Exists(questId) ? DataService.GetQuest(questId) : LegacyDataService.GetQuest(questId));
			}

			return QuestConfigCache[questId];
		}
	}
}
