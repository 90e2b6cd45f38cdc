/*
 * Describes a hero and its per-level data. HeroConfig holds identity, faction, colors and
 * superpower card ids plus a list of HeroLevelData. Each level carries its own asset, health,
 * extra-card chance, superpower and reward card ids, and a list of GroupCost entries. GroupCost
 * can copy itself.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Data
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class HeroConfig
    {
        public string Guid;
        public string AssetId;
        public FactionType Faction;
        public CardColor Colors;
        public readonly List<int> SuperpowerCardIds = new List<int>();
        public string DescriptionLocTag;
        /// <summary>
        /// Unlike the readonly card id lists, this list can be reassigned as well as edited.
        /// </summary>
        public List<HeroLevelData> levels = new List<HeroLevelData>();
    }

    [System.Serializable]
    public class HeroLevelData
    {
        public string AssetId;
        public int Health;
        public int ExtraCardInHandChance;
        /// <summary>
        /// Like levels, this list can be replaced; the card id lists below can only be edited in
        /// place.
        /// </summary>
        public List<GroupCost> costs = new List<GroupCost>();
        public readonly List<int> SuperpowerCardIds = new List<int>();
        public readonly List<int> CardRewards = new List<int>();
    }

    [System.Serializable]
    public class GroupCost
    {
        public string group;
        public int quantity;

        public override string ToString()
        {
            return $"GroupCost[group: {group}, quantity: {quantity}";
        }

        /// <summary>
        /// Builds a new GroupCost with the same group and quantity; both are a string and an int,
        /// so the copy shares no editable state with the original.
        /// </summary>
        public GroupCost Clone()
        {
            return new GroupCost
            {
                group = group,
                quantity = quantity
            };
        }
    }
}
