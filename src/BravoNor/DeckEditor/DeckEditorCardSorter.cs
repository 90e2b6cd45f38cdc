/*
 * Orders card ids for the deck editor by applying a sequence of sort instructions in turn, each
 * naming a card field and a direction. Compare looks up both cards' data once and then asks
 * GetComparablesForInstruction for a pair of boxed values for each instruction. The first
 * instruction whose values differ decides the result, so later instructions only break ties. The
 * set of new-card ids is shared state set through SetNewCards and read only when sorting by
 * Newness.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Utilities;

namespace BravoNor.DeckEditor
{
    public class DeckEditorCardSorter : IComparer<int>
    {
        /// <summary>
        /// One step of the sort chain; steps run in the order they appear in the sequence given to
        /// the constructor.
        /// </summary>
        [Serializable]
        public struct SortInstruction
        {
            public SortField Field;
            public SortOrder Order;
        }

        public enum SortField
        {
            SunCost,
            Color,
            Guid,
            LocalizedName,
            Newness,
            Rarity
        }

        public enum SortOrder
        {
            Ascending,
            Descending
        }

        private readonly CardDataProvider CardDataProvider;
        private readonly LocalizationMapper LocalizationMapper;
        /// <summary>
        /// Enumerated again on every Compare call, so it must be a sequence that can be walked
        /// repeatedly and that stays the same while a sort runs.
        /// </summary>
        private readonly IEnumerable<SortInstruction> SortingInstructions;

        /// <summary>
        /// Null until SetNewCards is called; while it is null every card counts as not new.
        /// </summary>
        private HashSet<int> NewCardIds;

        public DeckEditorCardSorter(
            CardDataProvider cardDataProvider,
            LocalizationMapper localizationMapper,
            IEnumerable<SortInstruction> sortingInstructions)
        {
            CardDataProvider = cardDataProvider;
            LocalizationMapper = localizationMapper;
            SortingInstructions = sortingInstructions;
        }

        public void SetNewCards(HashSet<int> newCardIds)
        {
            NewCardIds = newCardIds;
        }

        public int Compare(int cardA, int cardB)
        {
            var aData = CardDataProvider.GetCardData(cardA);
            var bData = CardDataProvider.GetCardData(cardB);

            foreach (var instruction in SortingInstructions)
            {
                IComparable comparableA, comparableB;
                GetComparablesForInstruction(
                    out comparableA,
                    out comparableB,
                    aData,
                    bData,
                    instruction);

                // Equal values pass the decision to the next instruction. Equals on the boxed
                // values compares by value for the ints, bools and strings produced here.
                if (comparableA.Equals(comparableB))
                {
                    continue;
                }

                // Descending swaps the operands instead of negating the result.
                return instruction.Order == SortOrder.Ascending
                    ? comparableA.CompareTo(comparableB)
                    : comparableB.CompareTo(comparableA);
            }

            // Reached when every instruction ties, or when the sequence is empty, so the two cards
            // count as equal.
            return 0;
        }

        private void GetComparablesForInstruction(
            out IComparable a,
            out IComparable b,
            CardData aData,
            CardData bData,
            SortInstruction instruction)
        {
            switch (instruction.Field)
            {
                case SortField.SunCost:
                    a = aData.DisplaySunCost;
                    b = bData.DisplaySunCost;
                    break;
                case SortField.Color:
                    a = GetSortingValueForColor(aData.Color, aData.Faction);
                    b = GetSortingValueForColor(bData.Color, bData.Faction);
                    break;
                case SortField.Guid:
                    a = aData.Id;
                    b = bData.Id;
                    break;
                case SortField.LocalizedName:
                    // With no mapper both names become the empty string, so this instruction
                    // always ties and falls through to the next one.
                    a = LocalizationMapper != null
                        ? LocalizationMapper.TranslateString(CardTextConstants.GetName(aData.PrefabName))
                        : string.Empty;
                    b = LocalizationMapper != null
                        ? LocalizationMapper.TranslateString(CardTextConstants.GetName(bData.PrefabName))
                        : string.Empty;
                    break;
                case SortField.Newness:
                    // Booleans order false before true, so Ascending puts cards outside the new
                    // set ahead of new ones.
                    a = NewCardIds?.Contains(aData.Id) ?? false;
                    b = NewCardIds?.Contains(bData.Id) ?? false;
                    break;
                case SortField.Rarity:
                    a = GetSortingValueForRarity(aData);
                    b = GetSortingValueForRarity(bData);
                    break;
                default:
                    // Thrown for any SortField value other than the six handled above.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private int GetSortingValueForColor(CardColor cardColor, FactionType faction)
        {
            var colorSortOrder = CardColorUtils.GetSortingOrder(cardColor);
            // Zombies cards get 100 added, so a colour order of 3 becomes 103. This places them
            // after the other faction as long as colour orders stay below 100.
            var factionRulesSortOrder = faction == FactionType.Zombies ? 100 : 0;
            
            return colorSortOrder + factionRulesSortOrder;
        }

        private int GetSortingValueForRarity(CardData cardData)
        {
            // The stored rarity is cast to RarityValue, and the helper supplies the order.
            return RarityUtils.GetSortingOrder((RarityValue)cardData.Rarity);
        }
    }

    /// <summary>
    /// Deck editor screen config that adds the ids of the deck and hero being edited.
    /// </summary>
    public class DeckEditorConfig : CardScreenConfig
    {
        public string DeckId;
        public string HeroId;
    }
}
