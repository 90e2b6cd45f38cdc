/*
 * Orders a set of reward presentations into a fixed display sequence and stamps each with its
 * title key. GetSequencedPresentations copies the step-to-presentation entries and sorts them by
 * each step's position in PresentationOrder. FormatPresentations then sets TitleLocKey on the
 * presentation objects themselves before returning them as a list.
 */
using System.Collections.Generic;

namespace BravoNor.GameOver
{
    public class GameOverRewardPresentationSequencer
    {
        private static readonly RewardPresentationStep[] PresentationOrder =
        {
            RewardPresentationStep.GeneralGameRewards,
            RewardPresentationStep.DailyBattleRewards,
            RewardPresentationStep.DailyBattleCumulativeRewards
        };

        private static readonly Dictionary<RewardPresentationStep, string> PresentationToTitleMap =
            new Dictionary<RewardPresentationStep, string>
            {
                {RewardPresentationStep.GeneralGameRewards, "HERO_QUESTS_REWARDS_TITLE"},
                {RewardPresentationStep.DailyBattleRewards, "DAILY_BATTLE_REWARD_HEADER"},
                {RewardPresentationStep.DailyBattleCumulativeRewards, "DAILY_BATTLE_REWARD_STREAK_HEADER"},
            };

        public static List<RewardPresentation> GetSequencedPresentations(RewardPresentations presentationSet)
        {
            List<KeyValuePair<RewardPresentationStep, RewardPresentation>> presentationList =
                new List<KeyValuePair<RewardPresentationStep, RewardPresentation>>(presentationSet.Presentations);

            // Example: steps DailyBattleCumulativeRewards and GeneralGameRewards get indexes 2 and
            // 0, so the general rewards come first. List.Sort is not stable, so entries with equal
            // indexes have no guaranteed relative order.
            presentationList.Sort((a, b) =>
            {
                return FindSortIndexOf(a.Key).CompareTo(FindSortIndexOf(b.Key));
            });

            return FormatPresentations(presentationList);
        }

        private static List<RewardPresentation> FormatPresentations(
            IEnumerable<KeyValuePair<RewardPresentationStep, RewardPresentation>> sortList)
        {
            List<RewardPresentation> presentations = new List<RewardPresentation>();
            foreach (KeyValuePair<RewardPresentationStep, RewardPresentation> pair in sortList)
            {
                RewardPresentationStep step = pair.Key;
                // A step missing from the title map gets an empty key rather than throwing.
                pair.Value.TitleLocKey = PresentationToTitleMap.ContainsKey(step)
                    ? PresentationToTitleMap[step]
                    : string.Empty;

                presentations.Add(pair.Value);
            }

            return presentations;
        }

        private static int FindSortIndexOf(RewardPresentationStep step)
        {
            // A step not in PresentationOrder leaves the loop with i equal to the array length, so
            // it sorts after all known steps.
            int i = 0;
            for (; i < PresentationOrder.Length; i++)
            {
                if (PresentationOrder[i] == step)
                {
                    break;
                }
            }

            return i;
        }
    }
}
