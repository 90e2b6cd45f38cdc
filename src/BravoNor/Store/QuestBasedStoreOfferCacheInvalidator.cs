using System.Collections.Generic;
using BravoNor.Quests;

namespace BravoNor.Store
{
    /**
     * Background: Player may have the full list of offers cached on disk, including offers based on the active quests.
     * These offers can become stale when quest progress advances that would result in showing different offers.
     * This handles invalidating the cache, if the offers may be different.
     * */
    public class QuestBasedStoreOfferCacheInvalidator
    {
        [Inject]
        public ForceStoreCacheInvalidationSignal ForceStoreCacheInvalidationSignal { private get; set; }

        [Inject]
        public GetActiveQuestsCompletedSignal GetActiveQuestsCompletedSignal { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public StoreTutorialModel StoreTutorialModel { private get; set; }

        [Inject]
        public RequestStoreContentSignal RequestStoreContentSignal { private get; set; }

        /// <summary>
        /// Starts empty, so the first update with any active quests triggers an invalidation and
        /// reload.
        /// </summary>
        private List<string> PreviousKnownActiveQuests = new List<string>();

        public void StartListeningForQuestChanges()
        {
            GetActiveQuestsCompletedSignal.AddListener(HandleQuestsUpdated);
        }

        private void HandleQuestsUpdated()
        {
            if (StoreTutorialModel.NeedsToSeeStoreTutorial())
            {
                // don't reload the store data while the user is running through the store tutorial
                return;
            }

            List<string> newlyActiveQuests = QuestProvider.GetActiveQuests();
            // Order-sensitive comparison: the same quests in a different order count as a change.
            if (!NonLinqSequenceEquals(PreviousKnownActiveQuests, newlyActiveQuests))
            {
                // quests changed for the player - invalidate cached store data
                PreviousKnownActiveQuests = newlyActiveQuests;
                // The cache is invalidated before the reload so the request does not serve stale
                // cached offers.
                ForceStoreCacheInvalidationSignal.Dispatch();
                RequestStoreContentSignal.Dispatch();
            }
        }

        // A LINQ-free SequenceEquals(), because LINQ operations seem to cause runtime exceptions when called in release builds.
        private bool NonLinqSequenceEquals(List<string> list1, List<string> list2)
        {
            if (list1.Count != list2.Count)
            {
                return false;
            }

            for (int i = 0; i < list1.Count; i++)
            {
                if (list1[i] != list2[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
