/*
 * Serializable authored data for one hero level that converts to HeroLevelData and can be copied.
 * ToHeroLevelConfig copies the simple fields and expands the superpower and reward card entries
 * into flat id lists. Clone builds new cost and card-group objects through their own Clone
 * methods.
 */
using System;
using BravoNor.Core.Data;
using System.Collections.Generic;

namespace BravoNor.Game
{
    [Serializable]
    public class HeroLevelAsset : HeroLevelDataConverter
    {
        public string AssetId;
        public int Health;
        public int ExtraCardInHandChance;
        public CardEntryGroup SuperpowerCards;
        public CardEntryGroup CardRewards;
        public List<GroupCost> Costs = new List<GroupCost>();

        public HeroLevelData ToHeroLevelConfig()
        {
            // The Costs list object itself is handed to the config, not copied, so later changes
            // to that list show in both.
            HeroLevelData config = new HeroLevelData
            {
                AssetId = AssetId,
                costs = Costs,
                Health = Health,
                ExtraCardInHandChance = ExtraCardInHandChance,
            };

            CopyCardEntriesToCardIds(SuperpowerCards.CardEntries, config.SuperpowerCardIds);
            CopyCardEntriesToCardIds(CardRewards.CardEntries, config.CardRewards);

            return config;
        }

        private static void CopyCardEntriesToCardIds(IEnumerable<CardEntry> cardEntries, ICollection<int> cardIds)
        {
            // Each entry adds its CardGuid NumCopies times; for example, two copies of id 7 then
            // one of id 9 add 7, 7, 9.
            foreach (CardEntry entry in cardEntries)
            {
                for (int i = 0; i < entry.NumCopies; i++)
                {
                    cardIds.Add(entry.CardGuid);
                }
            }
        }

        public HeroLevelAsset Clone()
        {
            // Each cost is cloned into a new list, so adding or removing costs on the copy leaves
            // this asset's list unchanged.
            List<GroupCost> newCosts = new List<GroupCost>();
            foreach (GroupCost cost in Costs)
            {
                newCosts.Add(cost.Clone());
            }

            return new HeroLevelAsset
            {
                AssetId = AssetId,
                Health = Health,
                ExtraCardInHandChance = ExtraCardInHandChance,
                SuperpowerCards = SuperpowerCards.Clone(),
                CardRewards = CardRewards.Clone(),
                Costs = newCosts,
            };
        }
    }
}
