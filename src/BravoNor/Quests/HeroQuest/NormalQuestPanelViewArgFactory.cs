using BravoNor.Engine.Data;
using BravoNor.Utilities;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// Panel arguments from the quest's config: its localized title and description, faction and
    /// reward tiers, with the progress, goal and reward the caller passes.
    /// </summary>
    public class NormalQuestPanelViewArgFactory : QuestPanelViewArgFactory
    {
        [Inject] public QuestDataService QuestDataService { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }

        public QuestPanelView.DataArgs CreateArgs(string questId, bool isNewQuest, int progress, int goal, QuestReward reward)
        {
            QuestConfig questConfig = QuestDataService.GetQuest(questId);
            if (questConfig == null)
            {
                return null;
            }

            return new QuestPanelView.DataArgs
            {
                Title = LocalizationMapper.TranslateString(questConfig.Title),
                Description = LocalizationMapper.TranslateString(questConfig.Description),
                Faction = questConfig.RelevantFactions,
                RewardTiers = questConfig.RewardTiers,
                Reward = reward,
                Progress = progress,
                Goal = goal,
                IsNewQuest = isNewQuest,
            };
        }
    }
}
