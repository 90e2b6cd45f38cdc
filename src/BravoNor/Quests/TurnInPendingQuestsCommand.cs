/*
 * Asks the quest provider to redeem pending quests and keeps the command alive until the
 * redemption-completed signal fires. If no request was sent, it finishes at once.
 */
using BravoNor.Application;

namespace BravoNor.Quests
{
    public class TurnInPendingQuestsCommand : HeroesCommand
    {
        [Inject]
        public QuestProvider QuestProvider { private get; set; }
        [Inject]
        public QuestRedemptionCompletedSignal QuestRedemptionCompletedSignal { private get; set; }

        public override void Execute()
        {
            // Retain comes before the listener and the request, so a completion signal raised
            // during TurnInPendingQuests still finds a retained command to release.
            Retain();

            QuestRedemptionCompletedSignal.AddListener(HandleRedemptionCompleted);

            bool redemptionRequestSent = QuestProvider.TurnInPendingQuests();
            if ( ! redemptionRequestSent)
            {
                // There were no quests to redeem, so we're already done
                HandleRedemptionCompleted();
            }
        }

        private void HandleRedemptionCompleted()
        {
            // The listener is removed before Release, so later redemptions do not call back into
            // this finished command.
            QuestRedemptionCompletedSignal.RemoveListener(HandleRedemptionCompleted);
            Release();
        }
    }
}
