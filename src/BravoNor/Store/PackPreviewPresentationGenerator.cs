/*
 * Builds a PackPreviewPresentation from pack IDs. It looks up each pack in the populated
 * PackDataModel and gathers every possible hero and card per slot across all of the slot's
 * weighted groups. It then drops entries the player's inventory rules out. A slot left with
 * exactly one distinct entry counts toward a single guaranteed group, and every other slot feeds a
 * chanced pool. The chanced pool is split into one hero group followed by card groups ordered by
 * rarity, from Event down to R0, and each group is labelled with a localization key.
 */
using CardData = BravoNor.Core.Utilities.CardData;
using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using strange.extensions.injector;
using ValidationAndParsing;

namespace BravoNor.Store
{
    public class PackPreviewPresentationGenerator
    {
        public const string GUARANTEED_LOCKEY = "GUARANTEED";
        public const string HEROES_LOCKEY = "COLLECTION_HEROES";
        public const string SILVER_LOCKEY = "CRAFTING_COMMON_CARD_BAR";
        public const string R1_LOCKEY = "CRAFTING_UNCOMMON_CARD_BAR";
        public const string R2_LOCKEY = "CRAFTING_RARE_CARD_BAR";
        public const string R3_LOCKEY = "CRAFTING_SUPER_RARE_CARD_BAR";
        public const string R4_LOCKEY = "CRAFTING_LEGENDARY_CARD_BAR";
        public const string EVENT_LOCKEY = "CRAFTING_EVENT_CARD_BAR";

        /// <summary>
        /// These injected dependencies must all be set before GeneratePresentation runs, whether by
        /// the injector or by hand as the test controller does.
        /// </summary>
        [Inject] public PackDataModel PackDataModel { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public ICardDataProvider ICardDataProvider { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        /// <summary>
        /// Throws if the pack data is not loaded or if any ID is unknown. Groups are appended in
        /// display order: the guaranteed group, then heroes, then card rarities.
        /// </summary>
        public PackPreviewPresentation GeneratePresentation(List<string> packIds)
        {
            PackDataCollection collection = PackDataModel.GetPackDataCollection();
            if (collection == null)
            {
                throw new Exception("PackDataModel has not been populated!");
            }

            HeroesAndOrCards guaranteed = new HeroesAndOrCards();
            HeroesAndOrCards chanced = new HeroesAndOrCards();
            foreach (string packId in packIds)
            {
                PackDefinition definition = collection.Lookup(packId);

                // Casting to object forces a reference null check, which skips any == operator
                // PackDefinition may overload.
                if ((object)definition == null)
                {
                    throw new Exception("Could not find pack with ID " + packId);
                }

                foreach (PackDefinitionSlot slot in definition.Slots)
                {
                    // A fresh collection per slot, so the single-reward test below looks only at
                    // this slot's possible contents.
                    HeroesAndOrCards fullSlotContents = new HeroesAndOrCards();
                    foreach (PackDefinitionGroupWithChance weightedGroup in slot.GroupsWithChance)
                    {
                        AddAllPossibleContentsForGroup(weightedGroup.Group, fullSlotContents);
                    }

                    // Just removing all contents already owned by the player for now. Could always be configured in the future
                    ConstrainContentsGivenPlayerInventory(fullSlotContents);

                    // Example: a slot whose only possible card is 12 goes to guaranteed as {12:1},
                    // and a second pack with the same slot raises it to {12:2}. A slot with cards
                    // 10 and 11 goes to chanced. A slot emptied by the inventory check also goes
                    // to chanced, where it adds nothing.
                    if (ContainsSingleGuaranteedReward(fullSlotContents))
                    {
                        guaranteed.Increment(fullSlotContents);
                    }
                    else
                    {
                        // Include rather than Increment, so each chanced card is listed with a
                        // count of 1 however many slots could yield it.
                        chanced.Include(fullSlotContents);
                    }
                }
            }

            PackPreviewPresentation packPreviewPresentation = new PackPreviewPresentation();
            if (!guaranteed.Empty())
            {
                packPreviewPresentation.Groups.Add(new PackPreviewPresentation.PreviewGroup()
                {
                    CenterHeaderLabel = GUARANTEED_LOCKEY,
                    Contents = guaranteed,
                    GuaranteedGroup = true
                });
            }

            // Chanced heroes are copied into their own group so that the chanced card counts are
            // not carried with them.
            if (chanced.HeroIds.Count > 0)
            {
                HeroesAndOrCards heroes = new HeroesAndOrCards();
                heroes.HeroIds.UnionWith(chanced.HeroIds);
                packPreviewPresentation.Groups.Add(new PackPreviewPresentation.PreviewGroup()
                {
                    LeftHeaderLabel = HEROES_LOCKEY,
                    Contents = heroes,
                });
            }

            if (chanced.CardIds.Count > 0)
            {
                // The calls below run in a fixed order, which sets the on-screen order of the
                // rarity groups. Cards whose rarity is none of these six get no group.
                var rarityToCardIdSets = GenerateRarityToCardIdSets(chanced.CardIds);
                CreatePresentationGroupForRarity(rarityToCardIdSets, RarityValue.Event, packPreviewPresentation);
                CreatePresentationGroupForRarity(rarityToCardIdSets, RarityValue.R4, packPreviewPresentation);
                CreatePresentationGroupForRarity(rarityToCardIdSets, RarityValue.R3, packPreviewPresentation);
                CreatePresentationGroupForRarity(rarityToCardIdSets, RarityValue.R2, packPreviewPresentation);
                CreatePresentationGroupForRarity(rarityToCardIdSets, RarityValue.R1, packPreviewPresentation);
                CreatePresentationGroupForRarity(rarityToCardIdSets, RarityValue.R0, packPreviewPresentation);
            }

            return packPreviewPresentation;
        }

        /// <summary>
        /// Adds a group only when at least one chanced card has this rarity, so empty rarities
        /// produce no header.
        /// </summary>
        private static void CreatePresentationGroupForRarity(Dictionary<RarityValue, Dictionary<int, int>> rarityGroups,
            RarityValue rarity, PackPreviewPresentation packPreviewPresentation)
        {
            if (rarityGroups.ContainsKey(rarity))
            {
                Dictionary<int, int> cardIdSetForRarity = rarityGroups[rarity];
                HeroesAndOrCards contents = new HeroesAndOrCards();
                // The dictionary is copied, so the group does not share the map built by
                // GenerateRarityToCardIdSets.
                contents.CardIds = new Dictionary<int, int>(cardIdSetForRarity);
                packPreviewPresentation.Groups.Add(new PackPreviewPresentation.PreviewGroup()
                {
                    LeftHeaderLabel = GetLocKeyForRarity(rarity),
                    Contents = contents,
                });
            }
        }

        /// <summary>
        /// Maps a rarity to its crafting bar label key. Any rarity outside the six handled cases
        /// throws, but GeneratePresentation passes only those six.
        /// </summary>
        private static string GetLocKeyForRarity(RarityValue rarityValue)
        {
            switch (rarityValue)
            {
                case RarityValue.R1:
                    return R1_LOCKEY;
                case RarityValue.R2:
                    return R2_LOCKEY;
                case RarityValue.R3:
                    return R3_LOCKEY;
                case RarityValue.R4:
                    return R4_LOCKEY;
                case RarityValue.R0:
                    return SILVER_LOCKEY;
                case RarityValue.Event:
                    return EVENT_LOCKEY;
                default:
                    throw new ArgumentOutOfRangeException("rarityValue", rarityValue, null);
            }
        }

        /// <summary>
        /// Merges one weighted group into the slot's running contents, ignoring the group's chance.
        /// </summary>
        private void AddAllPossibleContentsForGroup(PackDefinitionGroup definitionGroup,
            HeroesAndOrCards heroesAndCards)
        {
            foreach (string heroId in definitionGroup.Heroes)
            {
                heroesAndCards.HeroIds.Add(heroId);
            }

            foreach (string cardIdStr in definitionGroup.Cards)
            {
                // Card IDs are stored as strings in the pack definition, and Int32.Parse throws on
                // a value that is not numeric.
                int cardId = Int32.Parse(cardIdStr);
                if (heroesAndCards.CardIds.ContainsKey(cardId))
                {
                    // A card that appears in more than one group of the same slot has its count
                    // raised, for example to 2 when two groups list it.
                    heroesAndCards.CardIds[cardId]++;
                }
                else
                {
                    heroesAndCards.CardIds[cardId] = 1;
                }
            }
        }

        /// <summary>
        /// Partitions card counts by the rarity read from each card's data, keeping each card's
        /// count unchanged.
        /// </summary>
        private Dictionary<RarityValue, Dictionary<int, int>> GenerateRarityToCardIdSets(Dictionary<int, int> cardSet)
        {
            var rarityGroups = new Dictionary<RarityValue, Dictionary<int, int>>();

            foreach (var cardIdToCount in cardSet)
            {
                CardData cardData = CardDataProvider.GetCardData(cardIdToCount.Key);
                RarityValue rarity = (RarityValue) cardData.Rarity;
                Dictionary<int, int> groupForRarity;
                if (rarityGroups.ContainsKey(rarity))
                {
                    groupForRarity = rarityGroups[rarity];
                }
                else
                {
                    groupForRarity = rarityGroups[rarity] = new Dictionary<int, int>();
                }

                // Every card ID occurs once in the source dictionary, so this assignment never
                // overwrites an entry.
                groupForRarity[cardIdToCount.Key] = cardIdToCount.Value;
            }

            return rarityGroups;
        }

        /// <summary>
        /// Removes cards that PackFactory.EligibleAsReward rejects for the local inventory, and
        /// removes heroes whose ID is a key in the inventory's Heroes collection.
        /// </summary>
        private void ConstrainContentsGivenPlayerInventory(HeroesAndOrCards heroesAndCards)
        {
            PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            // Removal works on a snapshot of the keys, because removing from a Dictionary while
            // enumerating it would throw.
            HashSet<int> cardIds = new HashSet<int>(heroesAndCards.CardIds.Keys);
            foreach (int cardId in cardIds)
            {
                if (!PackFactory.EligibleAsReward(ICardDataProvider, inventory, cardId.ToString()))
                {
                    heroesAndCards.CardIds.Remove(cardId);
                }
            }

            // A copy of the hero set is iterated for the same reason, since HashSet also rejects
            // changes during enumeration.
            HashSet<string> heroIds = new HashSet<string>(heroesAndCards.HeroIds);
            foreach (string heroId in heroIds)
            {
                if (inventory.Heroes.ContainsKey(heroId))
                {
                    heroesAndCards.HeroIds.Remove(heroId);
                }
            }
        }

        private bool ContainsSingleGuaranteedReward(HeroesAndOrCards contents)
        {
            // Counts distinct IDs rather than card counts, so a slot counts as a single reward
            // when exactly one distinct hero or card remains.
            int guarantees = contents.CardIds.Count + contents.HeroIds.Count;
            return guarantees == 1;
        }
    }
}
