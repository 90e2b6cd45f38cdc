/*
 * Plain data holders for game-over rewards. Rewards carries the amounts to persist, and
 * RewardPresentations keeps one presentation per display step.
 */
using System.Collections.Generic;
using BravoNor.Inventory;

namespace BravoNor.GameOver
{
    public class RewardPresentations
    {
        public Dictionary<RewardPresentationStep, RewardPresentation> Presentations =
            new Dictionary<RewardPresentationStep, RewardPresentation>();

        /// <summary>
        /// Creates and stores an empty presentation the first time a step is requested. Later calls
        /// for the same step return that same instance.
        /// </summary>
        public RewardPresentation GetOrCreatePresentation(RewardPresentationStep step)
        {
            if (!Presentations.ContainsKey(step))
            {
                Presentations[step] = new RewardPresentation();
            }

            return Presentations[step];
        }
    }

    public class GeneratedGameOverRewards
    {
        public Rewards Rewards = new Rewards();
        public RewardPresentations RewardPresentations = new RewardPresentations();
    }

    public class Rewards
    {
        public int Gems;
        public int Sparks;
        public Dictionary<Currency, int> Currencies = new Dictionary<Currency, int>();
        public List<int> CardIds = new List<int>();
        public int TotalEventPoints;
    }
}
