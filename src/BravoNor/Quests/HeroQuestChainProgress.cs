namespace BravoNor.Quests
{
    /// <summary>
    /// Where a hero stands in the hero's quest chain: the chain's status, the current quest and its
    /// index, and the chain's length.
    /// </summary>
    public class HeroQuestChainProgress
    {
        public string HeroId;
        public QuestChainStatus ChainProgressStatus;
        public int CurrentQuestIndex;
        public int TotalQuestsInChain;
        public string CurrentQuestId;
        public string OverviewLocKey;
    }
}
