/*
 * Turns one card's JSON dictionary into a flat record of catalogue fields plus the id of a backing
 * entity. ParseCardData hands the nested entity object to the CardDatabase passed in, which
 * creates an entity in its own model, deserializes the data into it and returns its id. Every
 * other field is then read by a small typed helper that looks the key up with TryGetValue. Scalars
 * are unboxed, enums are parsed from names, plain lists are cast element by element and float
 * lists are converted element by element. ToString and IsRarityZero only read values and touch no
 * shared state.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// One catalogue entry parsed from a card's JSON object; the constants are the JSON keys.
    /// </summary>
    public class CardData 
    {
        /// <summary>
        /// Each key is passed to TryGetValue unchanged, so a JSON key spelled any other way counts
        /// as absent and its field keeps the type default.
        /// </summary>
        public const string ENTITY_PROPERTY = "entity";
        public const string PREFAB_NAME = "prefabName";
        public const string BASE_ID = "baseId";
        public const string COLOR = "color";
        public const string SET = "set";
        public const string RARITY = "rarity";
        public const string SET_AND_RARITY_KEY = "setAndRarityKey";
        public const string CRAFTING_BUY = "craftingBuy";
        public const string CRAFTING_SELL = "craftingSell";
        public const string DISPLAY_HEALTH = "displayHealth";
        public const string DISPLAY_ATTACK = "displayAttack";
        public const string DISPLAY_SUNCOST = "displaySunCost";
        public const string FACTION = "faction";
        public const string IGNORE_DECK_LIMIT = "ignoreDeckLimit";
        public const string IS_POWER = "isPower";
        public const string IS_PRIMARY_POWER = "isPrimaryPower";
        public const string IS_FIGHTER = "isFighter";
        public const string IS_AQUATIC = "isAquatic";
        public const string IS_TEAMUP = "isTeamup";
        public const string SUBTYPES = "subtypes";
        public const string TAGS = "tags";
        public const string SUBTYPE_AFFINITIES = "subtype_affinities";
        public const string TAG_AFFINITIES = "tag_affinities";
        public const string CARD_AFFINITIES = "card_affinities";
        public const string SUBTYPE_AFFINITY_WEIGHTS = "subtype_affinity_weights";
        public const string TAG_AFFINITY_WEIGHTS = "tag_affinity_weights";
        public const string CARD_AFFINITY_WEIGHTS = "card_affinity_weights";
        public const string USABLE = "usable";
        public const string SPECIAL_ABILITIES = "special_abilities";
        /// <summary>
        /// IsRarityZero compares set names against these two with ==, so the JSON must use exactly
        /// this casing.
        /// </summary>
        public const string SILVER_SET_NAME = "Silver";
        public const string TOKEN_SET_NAME = "Token";

        /// <summary>
        /// UsedImplicitly tells JetBrains code analysis that the member is used even where no
        /// reference to it is visible.
        /// </summary>
        [UsedImplicitly]
        public string PrefabName;
        /// <summary>
        /// Set from the id argument of ParseCardData; it is separate from EntityId, which is an id
        /// in the CardDatabase's own entity model.
        /// </summary>
        public int Id;
        /// <summary>
        /// Stays -1 only if parsing never ran; ParseCardData always sets it to a backing entity id.
        /// </summary>
        public int EntityId = -1;

        public string BaseId;
        public CardColor Color;
        public string Set;
        public string SetAndRarityKey;
        public int Rarity;
        public int CraftingBuy;
        public int CraftingSell;
        public int DisplayHealth;
        public int DisplayAttack;
        public int DisplaySunCost;

        public FactionType Faction;
        public bool IgnoreDeckLimit;
        public bool IsPower;
        public bool IsPrimaryPower;
        public bool IsFighter;
        public bool IsAquatic;
        public bool IsTeamup;

        /// <summary>
        /// Built by ParseEnumList from name strings, in the same order as the JSON list.
        /// </summary>
        public List<SpecialAbilityType> SpecialAbilities;
        public List<string> SubTypes;
        public List<string> Tags;

        /// <summary>
        /// Each affinity list and its weight list are read from separate keys, so their lengths
        /// come straight from the JSON.
        /// </summary>
        public List<string> SubtypeAffinities;
        public List<float> SubtypeAffinityWeights;
        public List<string> TagAffinities;
        public List<float> TagAffinityWeights;
        public List<int> CardAffinities;
        public List<float> CardAffinityWeights;

        [UsedImplicitly]
        public bool Usable;

        /// <summary>
        /// Missing keys give the type default: 0, false, null, or the enum's zero value. Lists are
        /// null, not empty, when absent.
        /// </summary>
        public static CardData ParseCardData(Dictionary<string, object> jsonDict, int id, CardDatabase copier)
        {
            // A missing or non-object entity value passes null, which still creates an empty
            // backing entity.
            var entityData = ParseValue<object>(ENTITY_PROPERTY, jsonDict) as Dictionary<string, object>;
            // MapCardData runs first in this initializer, so the backing entity already exists in
            // the database's model if a later field throws while parsing.
            var cardData = new CardData
            {
                Id = id,
                EntityId = copier.MapCardData(entityData),
                PrefabName = ParseValue<string>(PREFAB_NAME, jsonDict),
                BaseId = ParseValue<string>(BASE_ID, jsonDict),
                Color = ParseEnum<CardColor>(COLOR, jsonDict),
                Set = ParseValue<string>(SET, jsonDict),
                Rarity = ParseValue<int>(RARITY, jsonDict),
                SetAndRarityKey = ParseValue<string>(SET_AND_RARITY_KEY, jsonDict),
                CraftingBuy = ParseValue<int>(CRAFTING_BUY, jsonDict),
                CraftingSell = ParseValue<int>(CRAFTING_SELL, jsonDict),
                DisplayHealth = ParseValue<int>(DISPLAY_HEALTH, jsonDict),
                DisplayAttack = ParseValue<int>(DISPLAY_ATTACK, jsonDict),
                DisplaySunCost = ParseValue<int>(DISPLAY_SUNCOST, jsonDict),
                Faction = ParseEnum<FactionType>(FACTION, jsonDict),
                IgnoreDeckLimit = ParseValue<bool>(IGNORE_DECK_LIMIT, jsonDict),
                IsPower = ParseValue<bool>(IS_POWER, jsonDict),
                IsPrimaryPower = ParseValue<bool>(IS_PRIMARY_POWER, jsonDict),
                IsFighter = ParseValue<bool>(IS_FIGHTER, jsonDict),
                IsAquatic = ParseValue<bool>(IS_AQUATIC, jsonDict),
                IsTeamup = ParseValue<bool>(IS_TEAMUP, jsonDict),
                SubTypes = ParseList<string>(SUBTYPES, jsonDict),
                Tags = ParseList<string>(TAGS, jsonDict),
                SubtypeAffinities = ParseList<string>(SUBTYPE_AFFINITIES, jsonDict),
                SubtypeAffinityWeights = ParseExplicitFloatList(SUBTYPE_AFFINITY_WEIGHTS, jsonDict),
                TagAffinities = ParseList<string>(TAG_AFFINITIES, jsonDict),
                TagAffinityWeights = ParseExplicitFloatList(TAG_AFFINITY_WEIGHTS, jsonDict),
                CardAffinities = ParseList<int>(CARD_AFFINITIES, jsonDict),
                CardAffinityWeights = ParseExplicitFloatList(CARD_AFFINITY_WEIGHTS, jsonDict),
                Usable = ParseValue<bool>(USABLE, jsonDict),
                SpecialAbilities = ParseEnumList<SpecialAbilityType>(SPECIAL_ABILITIES, jsonDict),
            };
            return cardData;
        }

        private static T ParseEnum<T>(string key, IDictionary<string, object> jsonDict)
        {
            object value;
            // TryGetValue leaves value null when the key is missing, so an absent key and an
            // explicit JSON null both take the default branch.
            jsonDict.TryGetValue(key, out value);
            // A value that is present but not a string throws InvalidCastException at the string
            // cast below.
            if (value == null)
            {
                // For an enum this is its zero value, whether or not the enum names a member with
                // that value.
                return default(T);
            }
            // Enum names are case-sensitive; an unknown name throws.
            return (T) System.Enum.Parse(typeof (T), (string) value);
        }

        private static T ParseValue<T>(string key, IDictionary<string, object> jsonDict)
        {
            object value;
            jsonDict.TryGetValue(key, out value);
            // Example: rarity holding a boxed int 3 is non-null and unboxes to 3; if the key is
            // missing, Rarity becomes 0.
            if (value == null)
            {
                return default(T);
            }
            // A direct unboxing cast; the stored type must match T exactly.
            return (T) value;
        }

        private static List<T> ParseList<T>(string key, IDictionary<string, object> jsonDict)
        {
            object value;
            jsonDict.TryGetValue(key, out value);
            // The as cast accepts only a List<object>; any other value, such as a single number or
            // string, gives null instead of throwing.
            var stringList = value as List<object>;
            if (stringList != null)
            {
                // A new typed list is built, so the returned list is separate from the list held
                // in the JSON dictionary.
                var list = new List<T>();
                // Each element is cast to T, so a numeric list parsed as int must already hold
                // boxed ints; long values throw.
                foreach (T element in stringList)
                {
                    list.Add(element);
                }
                return list;
            }
            // Null marks an absent key, while an empty JSON array still yields an empty list, so
            // callers can tell the two apart.
            return null;
        }

        private static List<T> ParseEnumList<T>(string key, IDictionary<string, object> jsonDict)
        {
            object value;
            jsonDict.TryGetValue(key, out value);
            // As in ParseList, only a List<object> is read; any other value gives null.
            var stringList = value as List<object>;
            if (stringList != null)
            {
                var list = new List<T>();
                // Elements must be strings and valid enum names, otherwise parsing throws.
                foreach (string element in stringList)
                {
                    // Each name maps to one enum value in order, so a two-name list gives a
                    // two-element list; the same name twice gives the same value twice.
                    var newElement = (T) System.Enum.Parse(typeof (T), element);
                    list.Add(newElement);
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Unlike ParseList, each number is converted, so int, long or double JSON values all
        /// become floats: 2 becomes 2.0f.
        /// </summary>
        private static List<float> ParseExplicitFloatList(string key, IDictionary<string, object> jsonDict)
        {
            object value;
            jsonDict.TryGetValue(key, out value);
            // Only a List<object> is converted; a missing key or another value type gives null.
            var list = value as List<object>;
            if (list != null)
            {
                var outList = new List<float>();
                foreach (var element in list)
                {
                    // Convert.ToSingle narrows doubles to the nearest float, so 0.1 is stored as
                    // its closest float value; a null element gives 0f.
                    outList.Add(System.Convert.ToSingle(element));
                }
                return outList;
            }
            return null;
        }

        public override string ToString()
        {
            // Each list goes through ListUtilities.ListToString, since a List's own ToString
            // prints only its type name.
            return string.Format("BaseId: {0}, CardAffinities: {1}, CardAffinityWeights: {2}, Color: {3}, CraftingBuy: {4}, CraftingSell: {5}, DisplayAttack: {6}, DisplayHealth: {7}, DisplaySunCost: {8}, EntityId: {9}, Faction: {10}, Id: {11}, IgnoreDeckLimit: {12}, IsAquatic: {13}, IsFighter: {14}, IsPower: {15}, IsPrimaryPower: {16}, IsTeamup: {17},PrefabName: {18}, Rarity: {19}, Set: {20}, SetAndRarityKey: {21}, SubtypeAffinities: {22}, SubtypeAffinityWeights: {23}, SubTypes: {24}, TagAffinities: {25}, TagAffinityWeights: {26}, Tags: {27}, Usable: {28}", 
                this.BaseId, ListUtilities.ListToString(this.CardAffinities), ListUtilities.ListToString(this.CardAffinityWeights), this.Color, this.CraftingBuy, this.CraftingSell, this.DisplayAttack, this.DisplayHealth, this.DisplaySunCost, this.EntityId, this.Faction, this.Id, this.IgnoreDeckLimit, this.IsAquatic, this.IsFighter, this.IsPower, this.IsPrimaryPower, this.IsTeamup, this.PrefabName, this.Rarity, this.Set, this.SetAndRarityKey, ListUtilities.ListToString(this.SubtypeAffinities), ListUtilities.ListToString(this.SubtypeAffinityWeights), ListUtilities.ListToString(this.SubTypes), ListUtilities.ListToString(this.TagAffinities), ListUtilities.ListToString(this.TagAffinityWeights), ListUtilities.ListToString(this.Tags), this.Usable);
        }

        /// <summary>
        /// True only for the Silver and Token sets; null or empty gives false, and the match is
        /// case-sensitive.
        /// </summary>
        public static bool IsRarityZero(string set)
        {
            // Called with a set name rather than a CardData, so it works on the Set field or on
            // any other set string. Example: "Token" gives true, and any other name gives false.
            if (string.IsNullOrEmpty(set))
            {
                return false;
            }
            return set == CardData.SILVER_SET_NAME || set == CardData.TOKEN_SET_NAME;
        }
    }
}
