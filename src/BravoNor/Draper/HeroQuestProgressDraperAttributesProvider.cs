/*
 * Reports how far the player is in each hero's quest chain, as one Draper attribute per hero. The
 * key is the hero id followed by "QuestProgress", and the value is the number of quests counted as
 * completed, as a decimal string.
 */
using LoggingChannels = BravoNor.Engine.LogChannels;
using BravoNor.Engine;
using BravoNor.Quests;
using System.Collections.Generic;

namespace BravoNor.Draper {
    public class HeroQuestProgressDraperAttributesProvider : DraperAttributesProviderInterface {

        [Inject]
        public IHeroQuestProgressService HeroQuestChainProgressService { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public virtual Dictionary<string, string> GetAttributes() {
            Dictionary<string, string> KeyValuePairs = new Dictionary<string, string>();
            List<HeroQuestChainProgress> progressList = HeroQuestChainProgressService.LoadHeroQuestProgresses();

            for (int i = 0; i < progressList.Count; i++) {
                HeroQuestChainProgress currentProgress = progressList[i];
                // Keys are built per hero, so two progress entries with the same HeroId make Add
                // throw.
                string key = currentProgress.HeroId + "QuestProgress";
                string completionAmountForChain = GetQuestsCompletedInChain(currentProgress).ToString();
                KeyValuePairs.Add(key, completionAmountForChain);
            }
            return KeyValuePairs;
        }

        /// <summary>
        /// Complete yields TotalQuestsInChain, Locked yields 0 and InProgress yields
        /// CurrentQuestIndex; an in-progress chain at index 3 reports "3". Any other status logs an
        /// error and reports -1.
        /// </summary>
        private int GetQuestsCompletedInChain(HeroQuestChainProgress currentProgress) {
            if(currentProgress.ChainProgressStatus == QuestChainStatus.Complete) {
                return currentProgress.TotalQuestsInChain;
            } else if(currentProgress.ChainProgressStatus == QuestChainStatus.Locked) {
                return 0;
            } else if (currentProgress.ChainProgressStatus == QuestChainStatus.InProgress) {
                return currentProgress.CurrentQuestIndex;
            } else {
                ChannelLogger.LogError(LoggingChannels.DRAPER, "Unexpected hero quest chain progress status to report: " + currentProgress.ChainProgressStatus);
                return -1;
            }
        }
    }
}
