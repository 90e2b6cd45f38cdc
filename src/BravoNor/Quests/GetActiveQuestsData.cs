using System.Collections.Generic;

namespace BravoNor.Quests
{

    /// <summary>
    /// Plain data holder with a quest limit and a string-to-string game state map.
    /// </summary>
    public class GetActiveQuestsData
    {
        public int maxQuests;
        public Dictionary<string, string> gameState;
    }

}
