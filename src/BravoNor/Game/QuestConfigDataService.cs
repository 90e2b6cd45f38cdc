/*
 * Quest config lookup backed by JSON data under the relative path DataAssets/Quests/, keyed by
 * quest id.
 */
using BravoNor.Quests;

namespace BravoNor.Game
{
    public class QuestConfigDataService : JsonDataService<QuestConfig>, QuestDataService
    {
        #region QuestDataService

        public bool Exists(string questId)
        {
            // Existence is tested by loading. Only MissingJsonException counts as absent; any
            // other exception from loading propagates to the caller.
            try
            {
                GetQuest(questId);
            }
            catch (MissingJsonException)
            {
                return false;
            }
            return true;
        }

        public QuestConfig GetQuest(string questId)
        {
            return GetData(questId);
        }

        #endregion

        #region JsonDataService

        protected override string GetRelativePath()
        {
            return "DataAssets/Quests/";
        }

        #endregion
    }

}
