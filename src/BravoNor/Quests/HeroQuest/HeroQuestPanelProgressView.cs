using System;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// Hero quest panel of a chain in progress: the chain's step buttons and the current quest's
    /// progress and rewards.
    /// </summary>
    public class HeroQuestPanelProgressView : HeroQuestPanelView
    {
        public HeroQuestProgressButtonPanel ButtonPanel;
        public QuestStepInfoView StepInfoView;

        [NonSerialized]
        public QuestPanelConfig PanelConfig;

        [NonSerialized]
        public QuestPanelView.DataArgs QuestData;

        public void SetData(PanelDataArgs panelData, QuestPanelView.DataArgs questData)
        {
            SetPanelData(panelData);
            QuestData = questData;
            if (ButtonPanel != null)
            {
                ButtonPanel.ChainProgress = panelData.ChainProgress;
            }
        }
    }
}
