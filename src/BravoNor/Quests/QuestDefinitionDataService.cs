/*
 * Loads quest definitions from JSON under RELATIVE_PATH and turns them into QuestConfig objects,
 * treating a missing file as null.
 */
using BravoNor.Game;

namespace BravoNor.Quests
{
	public class QuestDefinitionDataService : JsonDataService<QuestDefinition>, QuestDataService
	{
		public const string RELATIVE_PATH = "DataAssets/Quests/QuestDefinitions/";

		/// <summary>
		/// MissingJsonException becomes null; any other exception from GetData still propagates.
		/// </summary>
		public QuestDefinition GetDataForQuest(string questId)
		{
			try
			{
				return GetData(questId);
			}
			catch (MissingJsonException )
			{
				return null;
			}
		}

		protected override string GetRelativePath()
		{
			return RELATIVE_PATH;
		}

		public bool Exists(string questId)
		{
			return GetDataForQuest(questId) != null;
		}


        /// <summary>
        /// A missing definition yields an empty QuestConfig with a null QuestId and no events. When
        /// the definition has no QuestId, the requested id is written into the config and into each
        /// event that lacks one.
        /// </summary>
        public QuestConfig GetQuest(string questId)
        {
            var questRollupDefinition = GetDataForQuest(questId);
            
            if (questRollupDefinition == null)
            {
                return new QuestConfig();
            }
            var questConfig = questRollupDefinition.ToQuestConfig();

            if (!string.IsNullOrEmpty(questConfig.QuestId))
            {
                return questConfig;
            }

            questConfig.QuestId = questId;
            foreach (var questEventConfig in questConfig.QuestEvents)
            {
                if (string.IsNullOrEmpty(questEventConfig.QuestId))
                {
                    questEventConfig.QuestId = questId;
                }
            }

            return questConfig;
        }
	}
}
