/*
 * Rolls the concrete contents of one booster pack from a PackDefinition while keeping within the
 * player's inventory limits. BuildPack works on a clone. It first removes cards at their ceiling
 * and heroes already owned, then rolls slots from smallest to largest. After each roll the granted
 * item is added to the passed inventory and the slots not yet rolled are pruned again, so one pack
 * cannot exceed a card's limit or repeat a hero. Groups and slots left empty are dropped, so a
 * pack may hold fewer items than its definition has slots.
 */
using System;
using System.Linq;
using BravoNor.Engine.Data;

namespace ValidationAndParsing {
    public interface IPackFactory {
        UnopenedBoosterPack BuildPack(ICardDataProvider cardDataProvider, Random random, PackDefinition packDefinition, PlayerInventory intermediatePlayerInventory);
    }

    public class PackFactory : IPackFactory {
        /// <summary>
        /// intermediatePlayerInventory is modified: each granted card or hero is counted into it.
        /// packDefinition itself is never changed.
        /// </summary>
        public UnopenedBoosterPack BuildPack(ICardDataProvider cardDataProvider, Random random,
            PackDefinition packDefinition, PlayerInventory intermediatePlayerInventory) {
            if (packDefinition == null)
                throw new ArgumentNullException("packDefinition");

            PackDefinition scratchDefinition = packDefinition.Clone();
            UnopenedBoosterPack ret = new UnopenedBoosterPack();

            // Eliminate contents the player can no longer receive from the pack as it is defined.
            EliminateConstrainedContentsFromPack(cardDataProvider, scratchDefinition, intermediatePlayerInventory, 0);

            // Sort slots by the number of cards and heroes they contain, so the largest slots are rolled last.
            scratchDefinition.Slots.Sort((a, b) => (SumSlotItems(a).CompareTo(SumSlotItems(b))));

            ret.PackTypeId = scratchDefinition.Name;
            // Slots.Count is read on each pass because pruning may remove later slots during the
            // loop.
            for (int slotIndex = 0; slotIndex < scratchDefinition.Slots.Count; ++slotIndex) {
                // Every slot that survives pruning has at least one non-empty group, but
                // SelectGroup still throws if that slot's chances sum to zero.
                BoosterPackContents content = scratchDefinition.Slots[slotIndex].SelectGroup(random).SelectBoosterPackContent(random);

                ret.Contents.Add(content);

                AddBoosterPackContentToIntermediatePlayerInventory(intermediatePlayerInventory, content);

                // Remove items that became ineligible from the remaining slots, e.g. a card that
                // reached its maximum or a hero that was just granted.
                EliminateConstrainedContentsFromPack(cardDataProvider, scratchDefinition, intermediatePlayerInventory, slotIndex + 1);
            }

            return ret;
        }

        /// <summary>
        /// Increments the count for the granted id, starting from 0 when the id is absent. Card ids
        /// are converted to int, so a non-numeric card id throws FormatException.
        /// </summary>
        private static void AddBoosterPackContentToIntermediatePlayerInventory(PlayerInventory intermediatePlayerInventory, BoosterPackContents boosterPackContent)
        {
            if (boosterPackContent.IsHero) {
                if (!intermediatePlayerInventory.Heroes.ContainsKey(boosterPackContent.Id)) {
                    intermediatePlayerInventory.Heroes[boosterPackContent.Id] = 0;
                }
                intermediatePlayerInventory.Heroes[boosterPackContent.Id]++;
            }
            else{
                int card = Convert.ToInt32(boosterPackContent.Id);
                if (!intermediatePlayerInventory.Cards.ContainsKey(card)) {
                    intermediatePlayerInventory.Cards[card] = 0;
                }
                intermediatePlayerInventory.Cards[card]++;
            }
        }

        /// <summary>
        /// Prunes in place from startSlot onward, leaving earlier, already rolled slots alone. It
        /// removes cards that fail EligibleAsReward and every hero already present in the
        /// inventory, then empty groups, then empty slots. Lists are walked backwards so RemoveAt
        /// skips nothing, and after a slot is removed the index steps back so the following slot is
        /// still checked.
        /// </summary>
        private static void EliminateConstrainedContentsFromPack(ICardDataProvider cardDataProvider, PackDefinition scratchDefinition, PlayerInventory intermediatePlayerInventory, int startSlot) {
            for (int slotIndex = startSlot; slotIndex < scratchDefinition.Slots.Count; slotIndex++) {
                PackDefinitionSlot slot = scratchDefinition.Slots[slotIndex];

                for( int groupChanceIndex = slot.GroupsWithChance.Count - 1; groupChanceIndex >= 0; groupChanceIndex-- ){
                    PackDefinitionGroupWithChance groupWithChance = slot.GroupsWithChance[ groupChanceIndex ];

                    for (int cardIndex = groupWithChance.Group.Cards.Count - 1; cardIndex >= 0; --cardIndex) {
                        string card = groupWithChance.Group.Cards[cardIndex];
                        if (!EligibleAsReward(cardDataProvider, intermediatePlayerInventory, card)) {
                            groupWithChance.Group.Cards.RemoveAt(cardIndex);
                        }
                    }

                    for (int heroIndex = groupWithChance.Group.Heroes.Count - 1; heroIndex >= 0; --heroIndex) {
                        string hero = groupWithChance.Group.Heroes[heroIndex];
                        // A hero is removed on key presence alone, whatever its count.
                        if (intermediatePlayerInventory.Heroes.ContainsKey(hero)) {
                            groupWithChance.Group.Heroes.RemoveAt(heroIndex);
                        }
                    }

                    if (PackDefinitionGroupIsEmpty(groupWithChance.Group)) {
                        slot.GroupsWithChance.RemoveAt( groupChanceIndex );
                    }
                }

                // get rid of empty slots
                if (slot.GroupsWithChance.Count == 0) {
                    scratchDefinition.Slots.RemoveAt(slotIndex);
                    slotIndex--;
                }
            }
        }

        private static bool PackDefinitionGroupIsEmpty(PackDefinitionGroup packDefGroup) {
            return packDefGroup.Cards.Count == 0 && packDefGroup.Heroes.Count == 0;
        }

        /// <summary>
        /// True when the card has no PVE ceiling, is not in the inventory, or has a count below
        /// GetMaxForCard. For a Silver non-power card with max 4, for example, count 3 is eligible
        /// and count 4 is not.
        /// </summary>
        public static bool EligibleAsReward(ICardDataProvider cardDataProvider, PlayerInventory intermediatePlayerInventory, string card) {
            if (!cardDataProvider.IsPveAwardable(card)) {
                return true; // cards that are not awardable in pve have no ceiling
            }

            var template = Convert.ToInt32(card);
            if (!intermediatePlayerInventory.Cards.ContainsKey(template)) {
                return true;
            }
            return intermediatePlayerInventory.Cards[template] < cardDataProvider.GetMaxForCard(card);
        }

        /// <summary>
        /// Sort key: the total number of cards and heroes across the slot's groups, counted after
        /// pruning.
        /// </summary>
        private static int SumSlotItems(PackDefinitionSlot slot) {
            int ret = 0;
            foreach( PackDefinitionGroupWithChance gwc in slot.GroupsWithChance ){
                ret += gwc.Group.Cards.Count;
                ret += gwc.Group.Heroes.Count;
            }
            return ret;
        }
    }

}
