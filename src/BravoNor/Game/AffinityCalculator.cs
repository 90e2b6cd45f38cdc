/*
 * Scores how well a candidate card fits a deck that is being auto-built. It produces separate
 * factors for sun cost, card type, rarity, synergy with cards already chosen, and fit with a deck
 * theme. The cost and type factors reward slots the theme still leaves open against its target
 * counts. The team and theme factors each multiply three sub-weights, for subtypes, tags and
 * specific cards. Card data is looked up by GUID through CardDataProvider, and each near-zero
 * sub-weight becomes 1 so it leaves the product unchanged instead of zeroing it.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class AffinityCalculator
    {
        [Inject] public CardDataProvider CardDataProvider { private get; set; }

        /// <summary>
        /// The cost index is the candidate's sun cost capped at the last target slot, so the last
        /// slot collects every higher cost. Example: targets [0,3,4,2] with a last affinity of 0.5.
        /// A cost-5 card maps to index 3; if one chosen card costs 3 or more, 2 - 1 = 1 slot
        /// remains, giving 0.5.
        /// </summary>
        public virtual float GetCostAffinity(AutoDeckBuilder.Candidate candidate, List<int> cardIds, DeckThemeInterface theme)
        {
            int[] targetCounts = theme.GetCostTargetCounts();
            float[] affinities = theme.GetCostAffinities();
            int costIndex = Math.Min(candidate.Data.DisplaySunCost, targetCounts.Length - 1);

            // The index is negative only when the sun cost is negative or the target array is
            // empty.
            if (costIndex < 0)
            {
                return 0.0f;
            }

            int targetValue = targetCounts[costIndex];
            // The last slot counts cards at or above its cost, to match how the index is capped;
            // every other slot counts exact matches.
            int existingCardValue = costIndex == targetCounts.Length - 1
                ? cardIds.FindAll(id => CardDataProvider.GetCardData(id).DisplaySunCost >= costIndex).Count
                : GetExistingCardCountForCost(cardIds, costIndex);
            // The count is clamped at zero, so an over-filled cost adds nothing instead of a
            // negative amount.
            int remainingSlotsForThisCost = Math.Max(targetValue - existingCardValue, 0);
            return affinities[costIndex] * remainingSlotsForThisCost;
        }

        /// <summary>
        /// Fighters and non-fighters each have a target count, and the result scales with how many
        /// of the candidate's type are still missing. Example: weight 2, target 10 and 7 fighters
        /// chosen give 2 × 3 = 6.
        /// </summary>
        public virtual float GetTypeAffinity(AutoDeckBuilder.Candidate candidate, List<int> cardIds, DeckThemeInterface theme)
        {
            int existingTypeCount = GetExistingTypeCount(cardIds, candidate.Data.IsFighter);
            int targetCount = candidate.Data.IsFighter
                ? theme.GetFighterTargetCount()
                : theme.GetEffectTargetCount();

            int remainingSlotsForThisType = Math.Max(targetCount - existingTypeCount, 0);
            return theme.GetTypeWeight() * remainingSlotsForThisType;
        }

        /// <summary>
        /// A rarity outside the affinity array gets 1, a neutral factor.
        /// </summary>
        public virtual float GetRarityAffinity(AutoDeckBuilder.Candidate candidate, DeckThemeInterface theme)
        {
            float[] affinities = theme.GetRarityAffinities();

            int rarity = candidate.Data.Rarity;
            if (rarity >= 0 && rarity < affinities.Length)
            {
                return affinities[candidate.Data.Rarity];
            }
            return 1.0f;
        }


        /// <summary>
        /// Measures synergy between the candidate's own affinity lists and the cards already in the
        /// deck. Example: a subtype sum of 2, no tag match (1) and a friend sum of 0 (made 1) give
        /// 2 × 1 × 1 = 2.
        /// </summary>
        public virtual float GetTeamAffinity(AutoDeckBuilder.Candidate candidate, List<int> cardIds)
        {
            float subtypeWeight = CalculateSubtypeWeight(candidate.Data.SubtypeAffinities,
                candidate.Data.SubtypeAffinityWeights, cardIds);
            subtypeWeight = GetMultipliableAffinityValue(subtypeWeight);

            float tagWeight = CalculateTagWeight(candidate.Data.TagAffinities, candidate.Data.TagAffinityWeights,
                cardIds);
            tagWeight = GetMultipliableAffinityValue(tagWeight);

            float friendWeight = CalculateCardFriendWeight(candidate.Data.CardAffinities,
                candidate.Data.CardAffinityWeights, cardIds);
            friendWeight = GetMultipliableAffinityValue(friendWeight);

            return subtypeWeight * tagWeight * friendWeight;
        }

        /// <summary>
        /// The roles are reversed here: the theme's affinity lists are tested against a one-card
        /// list holding only the candidate. Each sub-weight therefore reflects whether the
        /// candidate itself matches the theme.
        /// </summary>
        public virtual float GetThemeAffinity(AutoDeckBuilder.Candidate candidate, DeckThemeInterface theme)
        {
            List<int> candidateIds = new List<int> {candidate.GUID};

            IList<DeckTheme.AffinityKeyValue> subtypeAffinities = theme.GetSubtypeAffinities();
            List<string> subtypes;
            List<float> weights;
            SplitList(subtypeAffinities, out subtypes, out weights);

            float subtypeWeight = CalculateSubtypeWeight(subtypes, weights, candidateIds);
            subtypeWeight = GetMultipliableAffinityValue(subtypeWeight);

            IList<DeckTheme.AffinityKeyValue> tagAffinities = theme.GetTagAffinities();
            // The subtypes and weights lists are reused for the tag lists, since the subtype
            // weight has already been computed from them.
            SplitList(tagAffinities, out subtypes, out weights);

            float tagWeight = CalculateTagWeight(subtypes, weights, candidateIds);
            tagWeight = GetMultipliableAffinityValue(tagWeight);

            IList<DeckTheme.CardAffinityKeyValue> cardAffinities = theme.GetCardNameAffinities();
            List<int> cardIds;
            SplitList(cardAffinities, out cardIds, out weights);

            float friendWeight = CalculateCardFriendWeight(cardIds, weights, candidateIds);
            friendWeight = GetMultipliableAffinityValue(friendWeight);
            return subtypeWeight * tagWeight * friendWeight;
        }

        /// <summary>
        /// Keeps keys and weights at matching indexes, because the Calculate methods pair them by
        /// index.
        /// </summary>
        private void SplitList(IList<DeckTheme.AffinityKeyValue> affinityKeyValues, out List<string> affinities,
            out List<float> weights)
        {
            affinities = new List<string>();
            weights = new List<float>();
            for (int i = 0; i < affinityKeyValues.Count; ++i)
            {
                // If we ever add case sensitivity to the AI injector then this needs to be changed!
                affinities.Add(affinityKeyValues[i].Key.ToLower());
                weights.Add(affinityKeyValues[i].Value);
            }
        }

        private void SplitList(IList<DeckTheme.CardAffinityKeyValue> cardAffinityKeyValues, out List<int> cardGuids,
            out List<float> weights)
        {
            cardGuids = new List<int>();
            weights = new List<float>();
            for (int i = 0; i < cardAffinityKeyValues.Count; ++i)
            {
                cardGuids.Add(cardAffinityKeyValues[i].CardGuid);
                weights.Add(cardAffinityKeyValues[i].Value);
            }
        }

        /// <summary>
        /// Sums the weight of every subtype that at least one listed card has. A zero total is
        /// turned into 1 by the caller.
        /// </summary>
        private float CalculateSubtypeWeight(IList<string> subtypeAffinities, IList<float> affinityWeights, List<int> cardIds)
        {
            float weights = 0.0f;
            for (int i = 0; i < subtypeAffinities.Count; ++i)
            {
                weights += GetSubtypeModifier(subtypeAffinities[i], cardIds)*affinityWeights[i];
            }

            return weights;
        }

        /// <summary>
        /// Unlike the subtype and card sums, tag weights multiply. An unmatched tag's zero term
        /// becomes 1, so only matched tags change the product. Example: weights 2 and 3 with only
        /// the first matched give 2 × 1 = 2.
        /// </summary>
        private float CalculateTagWeight(IList<string> affinities, IList<float> affinityWeights, List<int> cardIds)
        {
            float weights = 1.0f;
            for (int i = 0; i < affinities.Count; ++i)
            {
                weights *= GetMultipliableAffinityValue(GetTagModifier(affinities[i], cardIds) * affinityWeights[i]);
            }
            return weights;
        }

        /// <summary>
        /// Adds the weight of each listed card GUID found in cardIds. A GUID listed twice adds its
        /// weight twice.
        /// </summary>
        private float CalculateCardFriendWeight(IList<int> affinities, IList<float> affinityWeights, List<int> cardIds)
        {
            float weights = 0.0f;
            for (int i = 0; i < affinities.Count; ++i)
            {
                weights += GetCardFriendModifier(affinities[i], cardIds) * affinityWeights[i];
            }

            return weights;
        }

        private int GetExistingCardCountForCost(List<int> cardIds, int targetCost)
        {
            List<int> matchingCards = cardIds.FindAll(id =>
            {
                var card = CardDataProvider.GetCardData(id);
                return card.DisplaySunCost == targetCost;
            });

            return matchingCards.Count;
        }

        private int GetExistingTypeCount(List<int> cardIds, bool fighter)
        {
            List<int> matchingCards = cardIds.FindAll(id =>
            {
                var card = CardDataProvider.GetCardData(id);
                return card.IsFighter == fighter;
            });

            return matchingCards.Count;
        }

        /// <summary>
        /// Returns 1 if any card has the subtype and 0 otherwise; it does not count how many cards
        /// have it.
        /// </summary>
        private float GetSubtypeModifier(string subtype, IEnumerable<int> cardIds)
        {
            foreach (int guid in cardIds)
            {
                var card = CardDataProvider.GetCardData(guid);
                if (card.SubTypes.Contains(subtype))
                {
                    return 1.0f;
                }
            }

            return 0.0f;
        }

        /// <summary>
        /// Values within 0.001 of zero, of either sign, become 1, the identity for multiplication.
        /// All other values, negatives included, pass through unchanged.
        /// </summary>
        public float GetMultipliableAffinityValue(float value)
        {
            return Math.Abs(value) < 0.001 ? 1.0f: value;
        }

        private float GetTagModifier(string tag, IEnumerable<int> cardIds)
        {
            foreach (int guid in cardIds)
            {
                var card = CardDataProvider.GetCardData(guid);
                if (card.Tags.Contains(tag))
                {
                    return 1.0f;
                }
            }

            return 0.0f;
        }

        /// <summary>
        /// Uses presence only; several copies of the card in the deck still give 1.
        /// </summary>
        private float GetCardFriendModifier(int cardId, List<int> cardIds)
        {
            return cardIds.Contains(cardId) ? 1.0f : 0.0f;
        }
    }
}
