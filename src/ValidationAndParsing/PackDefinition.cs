/*
 * Data model for booster pack definitions: a pack has ordered slots, each slot holds weighted
 * groups, and each group lists card ids and hero ids. Rolling a slot takes two steps. SelectGroup
 * picks a group weighted by Chance, then SelectBoosterPackContent picks one card or hero uniformly
 * from that group. Clone copies down to the id lists, so the copy can be pruned without changing
 * the source definition.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValidationAndParsing {

    public class PackDefinition {
        public string Name;
        /// <summary>
        /// 3 is only the initial capacity; any number of slots may be added.
        /// </summary>
        public List<PackDefinitionSlot> Slots = new List<PackDefinitionSlot>(3);

        public override string ToString() {
            string[] slotStrings = Slots
                .Select(slot => slot.ToString())
                .ToArray();

            return string.Format("Pack: {0}, Slots: [{1}]", Name, string.Join(",", slotStrings));
        }

        /// <summary>
        /// Deep copy: slots, their groups and the groups' id lists are new objects, and only the
        /// immutable id strings are shared.
        /// </summary>
        public PackDefinition Clone() {
            var packDefToBuildWith = new PackDefinition { Name = Name };
            foreach (var slot in Slots) {
                packDefToBuildWith.Slots.Add(slot.Clone());
            }
            return packDefToBuildWith;
        }

    }

    public class PackDefinitionGroupWithChance {
        public PackDefinitionGroup Group;
        public int Chance;

        public override string ToString() {
            return string.Format("chance: {0}, group: {1}", Chance, Group);
        }

        /// <summary>
        /// Shared fallback for a group list that is null; it is only read, never modified.
        /// </summary>
        private static readonly List<string> EmptyStringList = new List<string>();
        /// <summary>
        /// Draws uniformly over cards and then heroes: r lies in [0, cards+heroes), values below
        /// the card count pick cards[r] and the rest pick heroes[r - cards]. With 3 cards and 2
        /// heroes, for example, r=4 picks heroes[1]. Each result has quantity 1. A group with no
        /// cards and no heroes throws on the hero index.
        /// </summary>
        public BravoNor.Engine.Data.BoosterPackContents SelectBoosterPackContent( Random random ){
            if( Group == null ){
                throw new Exception( "No Group defined in GroupWithChance" );
            }
            List<string> heroIds = Group.Heroes ?? EmptyStringList;
            List<string> cardIds = Group.Cards ?? EmptyStringList;
            int numHeroes = heroIds.Count;
            int numCards = cardIds.Count;
            int r = random.Next( 0, numCards + numHeroes );
            if( r >= numCards ){
                return new BravoNor.Engine.Data.BoosterPackContents(){
                    Id = heroIds[r - numCards],
                    IsHero =  true,
                    Type = BravoNor.Engine.Data.InventoryType.HERO,
                    Quantity = 1
                };
            }
            else{
                return new BravoNor.Engine.Data.BoosterPackContents(){
                    Id = cardIds[r],
                    IsHero = false,
                    Type = BravoNor.Engine.Data.InventoryType.CARD,
                    Quantity = 1
                };
            }
        }

        /// <summary>
        /// Group must be non-null, because Group.Clone is called on it.
        /// </summary>
        public PackDefinitionGroupWithChance Clone() {
            return new PackDefinitionGroupWithChance {
                Chance = Chance,
                Group = Group.Clone()
            };
        }
    }

    public class PackDefinitionGroup {
        public List<string> Cards {
            get;
            set;
        }

        public List<string> Heroes {
            get;
            set;
        }

        public override string ToString() {
            // Throws if Cards or Heroes has been set to null.
            return string.Format("Cards: [{0}], Heroes: [{1}]", string.Join(",", Cards.ToArray()), string.Join(",", Heroes.ToArray()));
        }

        public PackDefinitionGroup() {
            Cards = new List<string>();
            Heroes = new List<string>();
        }

        /// <summary>
        /// The copy gets fresh lists, so removing ids from it leaves this group untouched.
        /// </summary>
        public PackDefinitionGroup Clone() {
            var groupClone = new PackDefinitionGroup {
                Cards = new List<string>(),
                Heroes = new List<string>()
            };
            groupClone.Cards.AddRange(Cards);
            groupClone.Heroes.AddRange(Heroes);
            return groupClone;
        }
    }

    public class PackDefinitionSlot {
        public List<PackDefinitionGroupWithChance> GroupsWithChance {
            get;
            set;
        }
        /// <summary>
        /// These defaults show in ToString and in the SelectGroup error message when a slot is
        /// built without them.
        /// </summary>
        public string PackId = "Unknown";
        public int SlotIndex = -1;

        public PackDefinitionSlot() {
            GroupsWithChance = new List<PackDefinitionGroupWithChance>();
        }

        public override string ToString() {
            string[] groupStrings = GroupsWithChance
                .Select(groupWithChance => groupWithChance.ToString())
                .ToArray();

            return string.Format("PackId: {0}, slotIndex: {1}, Groups: [{2}]", PackId, SlotIndex, string.Join(",", groupStrings));
        }

        public PackDefinitionSlot Clone() {
            var slotToBuildWith = new PackDefinitionSlot { PackId = PackId, SlotIndex = SlotIndex };
            foreach (var pd in GroupsWithChance) {
                slotToBuildWith.GroupsWithChance.Add(pd.Clone());
            }
            return slotToBuildWith;
        }

        /// <summary>
        /// Weighted pick: roll in [0, total), then subtract each Chance in order until the roll
        /// goes negative. With chances 70 and 30, roll 69 gives -1 and picks the first group, while
        /// roll 70 gives 0 and then -30 and picks the second. With no groups or a zero total, the
        /// roll is 0 and never goes negative, so the method throws. A negative total makes
        /// Random.Next throw ArgumentOutOfRangeException.
        /// </summary>
        public PackDefinitionGroupWithChance SelectGroup( Random random )
        {
            int total = GroupsWithChance.Sum(group => group.Chance);
            int roll = random.Next(0, total);
            foreach( var g in GroupsWithChance )
            {
                roll -= g.Chance;
                if( roll < 0 ){
                    return g;
                }
            }
            throw new Exception(string.Format("Could not select a random group from PackDefinition For PackId {0} slot index {1} (num groups = {2})",
                                              PackId, SlotIndex, GroupsWithChance.Count));
        }
    }
}
