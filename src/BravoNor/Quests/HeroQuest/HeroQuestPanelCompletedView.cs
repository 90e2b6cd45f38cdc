/*
 * Completed hero quest panel, adding nothing beyond HeroQuestPanelView's behavior.
 */
using JetBrains.Annotations;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestPanelCompletedView : HeroQuestPanelView
    {
    }
}
