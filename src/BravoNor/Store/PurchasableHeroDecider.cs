/*
 * Decides whether a hero may be bought. A hero cannot be bought if the local player already owns
 * it, or if it can still be earned through one of four exclusive hero pairs. A pair counts as
 * earnable only while neither of its heroes is owned, so once the player gets one hero of a pair,
 * the other becomes purchasable.
 */
using System.Collections.Generic;
using BravoNor.HeroReward;
using BravoNor.Inventory;

namespace BravoNor.Store
{
    public class PurchasableHeroDecider
    {
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public bool CanPurchaseHero(string heroId)
        {
            if (HasHero(heroId))
            {
                return false;
            }

            if (IsEarnableHero(heroId))
            {
                return false;
            }

            return true;
        }

        private bool IsEarnableHero(string heroId)
        {
            // The list is rebuilt from the current inventory on every call, so ownership changes
            // take effect immediately.
            var earnableHeroes = new List<string>();

            AddEarnableHeroes(earnableHeroes, HeroRewardChoiceConfig.EarnablePlantHeroExclusivePair1);
            AddEarnableHeroes(earnableHeroes, HeroRewardChoiceConfig.EarnablePlantHeroExclusivePair2);
            AddEarnableHeroes(earnableHeroes, HeroRewardChoiceConfig.EarnableZombieHeroExclusivePair1);
            AddEarnableHeroes(earnableHeroes, HeroRewardChoiceConfig.EarnableZombieHeroExclusivePair2);            

            return earnableHeroes.Contains(heroId);
        }

        private void AddEarnableHeroes(List<string> heroIds, string[] exclusivePair)
        {
            // Reads indexes 0 and 1, so each pair needs at least two entries. For example, with
            // pair A,B and A owned, nothing is added, so CanPurchaseHero(B) returns true.
            if (HasHero(exclusivePair[0]) || HasHero(exclusivePair[1]))
            {
                // one of the heros in the exclusive pair has already been acquired
                return;
            }

            heroIds.AddRange(exclusivePair);
        }

        public bool HasHero(string heroId)
        {
            return PlayerInventoryUtility.HasHero(heroId, PlayerInventoryHolder.GetLocalPlayerInventory().Heroes);
        }
    }
}
