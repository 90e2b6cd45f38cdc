using BravoNor.DeckEditor;
using BravoNor.UI;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// Hero quest panel of a hero the player does not own yet; tapping it raises the locked item
    /// signal for this panel.
    /// </summary>
    public class HeroQuestPanelLockedView : HeroQuestPanelView
    {
        public HeroesButton LockedButton;

        private LockedItemSignal LockedSignal;

        public void Init(LockedItemSignal lockedItemSignal)
        {
            LockedSignal = lockedItemSignal;
            if (LockedButton != null)
            {
                LockedButton.TapSignal.AddListener(OnLockedButtonTapped);
            }
        }

        private void OnLockedButtonTapped()
        {
            LockedSignal.Dispatch(transform);
        }
    }
}
