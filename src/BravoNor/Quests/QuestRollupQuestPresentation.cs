/*
 * Serializable description of one quest for the rollup: its type, id, panel data, and progress
 * before and after.
 */
using System;
using BravoNor.Quests.HeroQuest;

namespace BravoNor.Quests
{
    [Serializable]
    public class QuestRollupQuestPresentation
    {
        public QuestRollupQuestPresentationType Type;
        
        public string QuestId;

        public QuestPanelView.DataArgs PanelData;
        
        public HeroQuestPanelView.PanelDataArgs HeroPanelData;

        public int InitialProgress;
        public int FinalProgress;
    }
}
