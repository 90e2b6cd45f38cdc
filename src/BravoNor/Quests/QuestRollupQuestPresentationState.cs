/*
 * Runtime pairing of a quest presentation with its instantiated panel, its progress controller,
 * and its current view slot. The controller is null unless the quest progressed or completed.
 */
using BravoNor.Quests.HeroQuest;
using BravoNor.UI;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestRollupQuestPresentationState
    {
        public QuestRollupQuestPresentation Presentation;
        
        public QuestPanelProgressAndRewardPresentationController ProgressionController;
        
        public QuestPanelView PanelView;

        // -1 if the panel is not currently being viewed
        public int ViewPanelIndex;
    }
}
