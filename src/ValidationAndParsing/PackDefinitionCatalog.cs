/*
 * Holds pack definitions and the groups they share, keyed by name. The JSON constructor starts
 * empty and parses a document with "groups", which maps names to card and hero lists, and "packs",
 * which maps names to a list of slots, each a list of group and chance entries. The other
 * constructor adopts dictionaries owned by the caller. Groups are parsed first so that slot
 * entries can reference them by key.
 */
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using System;

namespace ValidationAndParsing {
    public class PackDefinitionCatalog {
        private readonly IDictionary<string, PackDefinition> AllPackDefinitions;
        private readonly IDictionary<string, PackDefinitionGroup> AllGroups;


        public PackDefinitionCatalog(string json) {
            AllPackDefinitions = new Dictionary<string, PackDefinition>();
            AllGroups = new Dictionary<string, PackDefinitionGroup>();
            Parse(json);
        }

        /// <summary>
        /// Keeps the given dictionaries themselves, so later changes the caller makes show through
        /// Lookup.
        /// </summary>
        public PackDefinitionCatalog(IDictionary<string, PackDefinition> allPackDefinitions, IDictionary<string, PackDefinitionGroup> allGroups) {
            AllPackDefinitions = allPackDefinitions;
            AllGroups = allGroups;
        }

        /// <summary>
        /// Shallow copy: adding or removing keys doesn't touch the catalog, but the PackDefinition
        /// objects are shared.
        /// </summary>
        public Dictionary<string, PackDefinition> GetAllPackDefinitions() {
            return new Dictionary<string, PackDefinition>(AllPackDefinitions);
        }

        /// <summary>
        /// Null when the name is unknown.
        /// </summary>
        public PackDefinition Lookup(string name) {
            PackDefinition result;
            AllPackDefinitions.TryGetValue(name, out result);
            return result;
        }

        /// <summary>
        /// Calling Parse again adds to the existing entries. A repeated group key throws on Add,
        /// while a repeated pack key replaces the earlier definition. A missing "groups" or "packs"
        /// key throws.
        /// </summary>
        public void Parse(string json) {
            var loot = Json.Deserialize(json) as Dictionary<string, object>;
            if (loot == null) {
                throw new Exception("Could not deserialize");
            }

            var groups = (Dictionary<string, object>) loot["groups"];
            foreach (var groupEntry in groups) {
                string groupKey = groupEntry.Key;
                var groupData =  (Dictionary<string, object>) groupEntry.Value;

                var group = new PackDefinitionGroup();
                if (groupData.ContainsKey("cards")) {
                    // Card ids arrive as JSON integers and are stored as strings; 1042, for
                    // example, becomes "1042".
                    var cards = ((List<object>) groupData["cards"]).Select(card => ((int)card).ToString()).ToList();
                    group.Cards = cards;
                }
                if (groupData.ContainsKey("heroes")) {
                    var heroIds = ((List<object>) groupData["heroes"]).Select(hero => (string)hero).ToList();
                    group.Heroes = heroIds;
                }
                AllGroups.Add(groupKey, group);
            }

            var packs = (Dictionary<string, object>) loot["packs"];
            foreach (var pack in packs) {
                string packId = pack.Key;
                PackDefinition packDef = new PackDefinition {
                    Slots = new List<PackDefinitionSlot>(),
                    Name = packId
                };
                AllPackDefinitions[packId] = packDef;

                List<object> slotList = (List<object>) ((Dictionary<string,object>)pack.Value)["slots"];

                int slotIndex = 0;
                foreach (var jsonSlot in slotList) {
                    PackDefinitionSlot slotDef = new PackDefinitionSlot {
                        GroupsWithChance = new List<PackDefinitionGroupWithChance>(),
                        PackId = packId,
                        SlotIndex = slotIndex
                    };
                    packDef.Slots.Add(slotDef);
                    foreach (var packData in (List<object>) jsonSlot) {
                        var pair = (Dictionary<string, object>) packData;
                        var groupChance = new PackDefinitionGroupWithChance();
                        groupChance.Chance = (int) pair["chance"];
                        string groupKey = (string) pair["group"];
                        // Every slot that names this group shares the same object, so pruning must
                        // work on a clone, as PackFactory does. An unknown group key throws
                        // KeyNotFoundException.
                        groupChance.Group = AllGroups[groupKey];
                        slotDef.GroupsWithChance.Add(groupChance);
                    }
                    // Slot indexes follow JSON order, starting at 0.
                    ++slotIndex;
                }
            }
        }
    }
}
