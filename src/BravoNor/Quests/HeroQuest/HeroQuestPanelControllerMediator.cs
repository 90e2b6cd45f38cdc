using strange.extensions.mediation.impl;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// Fills the hero quest tab with a panel for each hero's chain progress when the tab's view
    /// registers.
    /// </summary>
    public class HeroQuestPanelControllerMediator : Mediator
    {
        [Inject] public HeroQuestPanelController View { private get; set; }
        [Inject] public IHeroQuestProgressService HeroQuestProgressService { private get; set; }
        [Inject] public HeroQuestPanelCreator PanelCreator { private get; set; }

        public override void OnRegister()
        {
            View.ClearPanels();
            foreach (HeroQuestChainProgress progress in HeroQuestProgressService.LoadHeroQuestProgresses())
            {
                HeroQuestPanelView panel = PanelCreator.CreatePanel(progress, View.GetPanelParent());
                if (panel != null)
                {
                    View.Panels.Add(panel);
                }
            }
        }

        public override void OnRemove()
        {
            View.ClearPanels();
        }
    }
}
