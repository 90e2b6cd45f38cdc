/*
 * Shows every queued quest popup, then calls the callback that came with the signal.
 */
using BravoNor.Common;

namespace BravoNor.Quests
{
    public class ShowQuestPopupsFromQueueSignal : strange.extensions.signal.impl.Signal<System.Action>
    {
    }

    public class ShowQuestPopupsFromQueueCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public System.Action OnComplete { private get; set; }

        [Inject]
        public QuestPopupDisplayer QuestPopupDisplayer { private get; set; }
        public override void Execute()
        {
            // Retain keeps the command alive after Execute returns, until Release runs in
            // OnAllPopupsDisplayed; the callback runs before Release.
            Retain();

            QuestPopupDisplayer.DisplayAllQueuedPopups(OnAllPopupsDisplayed);
        }
        
        private void OnAllPopupsDisplayed()
        {
            OnComplete();
            Release();
        }

    }
}
