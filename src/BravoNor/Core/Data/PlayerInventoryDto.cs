/*
 * Stores the player's inventory and converts it between its runtime and saved forms.
 * PlayerInventoryDtoTranslator.ToDto copies a PlayerInventory into a PlayerInventoryDto and
 * rewrites the integer card keys as strings. Through the fsObject attribute, FullSerializer then
 * writes the DTO with PlayerInventoryDtoConverter as a dictionary of named members. Loading runs
 * the other way: CreateInstance makes an empty DTO, DoDeserialize fills it from the members that
 * are present, and FromDto turns it back into a PlayerInventory with integer card keys. The
 * translator moves every other collection across by reference, so the DTO and the inventory share
 * those objects.
 */
#pragma warning disable RCS1090 // Call 'ConfigureAwait(false)'.
using System.Collections.Generic;
using System.Globalization;
using FullSerializer;
using BravoNor.Engine.Data;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// The fsObject Converter setting makes FullSerializer handle every PlayerInventoryDto through
    /// PlayerInventoryDtoConverter, not through its default field-by-field reflection.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [fsObject(Converter = typeof(PlayerInventoryDtoConverter))]
    public class PlayerInventoryDto
    {
        /// <summary>
        /// Each key here is the invariant string form of an int key from the runtime card
        /// dictionary, so key 1234 with count 3 is stored as "1234" with count 3.
        /// </summary>
        public Dictionary<string, int> Cards;
        public Dictionary<string, int> Heroes;
        public Dictionary<string, int> Currencies;
        public List<UnopenedBoosterPack> UnopenedBoosterPacks;
        public int GemsEarned;
        public int GemsPurchased;
        public int SilverAcquired;
        public int SilverSpent;
        public int Sparks;
        public long InstallDate;
        public Dictionary<string, EventProgress> Events;
        public Dictionary<string, List<int>> DailyBattleProgress;
        public int EventPoints;
    }

    /// <summary>
    /// FullSerializer converter for the inventory. Members holding zero or an empty or null
    /// collection are left out when writing, and missing collections come back as empty ones when
    /// reading.
    /// </summary>
    public class PlayerInventoryDtoConverter : fsDirectConverter<PlayerInventoryDto>
    {
        /// <summary>
        /// These strings are the member names in the stored data. If one is renamed, data saved
        /// under the old name is no longer found on read, because ContainsKey fails and the field
        /// keeps its default.
        /// </summary>
        private const string CARDS = "Cards";
        private const string HEROES = "Heroes";
        private const string CURRENCIES = "Currencies";
        private const string UNOPENED_BOOSTER_PACKS = "UnopenedBoosterPacks";
        private const string GEMS_EARNED = "GemsEarned";
        private const string GEMS_PURCHASED = "GemsPurchased";
        private const string SILVER_ACQUIRED = "SilverAcquired";
        private const string SILVER_SPENT = "SilverSpent";
        private const string SPARKS = "Sparks";
        private const string INSTALL_DATE = "InstallDate";
        private const string EVENTS = "Events";
        private const string EVENT_POINTS = "EventPoints";
        private const string DAILY_BATTLES = "DailyBattleProgress";

        /// <summary>
        /// The incoming data and type are ignored. The new DTO has null collections and zero
        /// counters, and DoDeserialize must then fill them.
        /// </summary>
        public override object CreateInstance(fsData data, System.Type storageType)
        {
            return new PlayerInventoryDto();
        }

        /// <summary>
        /// The result of each SerializeMember call is discarded, so this method reports success
        /// even when a member fails to serialize.
        /// </summary>
        protected override fsResult DoSerialize(PlayerInventoryDto model, Dictionary<string, fsData> serialized)
        {
            // Zero counters are skipped, so a stored zero and an absent key both read back as zero
            // through the field default.
            if (model.GemsEarned != 0)
            {
                var result = SerializeMember(serialized, GEMS_EARNED, model.GemsEarned);
            }
            if (model.GemsPurchased != 0)
            {
                var result = SerializeMember(serialized, GEMS_PURCHASED, model.GemsPurchased);
            }
            if (model.SilverAcquired != 0)
            {
                var result = SerializeMember(serialized, SILVER_ACQUIRED, model.SilverAcquired);
            }
            if (model.SilverSpent != 0)
            {
                var result = SerializeMember(serialized, SILVER_SPENT, model.SilverSpent);
            }
            if (model.Sparks != 0)
            {
                var result = SerializeMember(serialized, SPARKS, model.Sparks);
            }
            // InstallDate is a long, but the same zero test applies: a value of 0 is never
            // written.
            if (model.InstallDate != 0)
            {
                var result = SerializeMember(serialized, INSTALL_DATE, model.InstallDate);
            }
            // An empty collection is written the same way as a null one, and the reader turns both
            // into an empty collection.
            if (model.Cards != null && model.Cards.Count > 0)
            {
                var result = SerializeMember(serialized, CARDS, model.Cards);
            }
            if (model.Heroes != null && model.Heroes.Count > 0)
            {
                var result = SerializeMember(serialized, HEROES, model.Heroes);
            }
            if (model.Currencies != null && model.Currencies.Count > 0)
            {
                var result = SerializeMember(serialized, CURRENCIES, model.Currencies);
            }
            if (model.UnopenedBoosterPacks != null && model.UnopenedBoosterPacks.Count > 0)
            {
                var result = SerializeMember(serialized, UNOPENED_BOOSTER_PACKS, model.UnopenedBoosterPacks);
            }
            if (model.Events != null && model.Events.Count > 0)
            {
                var result = SerializeMember(serialized, EVENTS, model.Events);
            }
            if (model.EventPoints != 0)
            {
                var result = SerializeMember(serialized, EVENT_POINTS, model.EventPoints);
            }
            if (model.DailyBattleProgress != null && model.DailyBattleProgress.Count > 0)
            {
                var result = SerializeMember(serialized, DAILY_BATTLES, model.DailyBattleProgress);
            }
            return fsResult.Success;
        }

        /// <summary>
        /// Each member that is present is read in turn. The first failure returns the accumulated
        /// result at once, so members after it keep their defaults.
        /// </summary>
        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref PlayerInventoryDto model)
        {
            // The result starts as Success and grows as each member's result is added. It becomes
            // a failure only through the first failing member, which also ends the method.
            var result = fsResult.Success;
            fsResult subResult;

            // When a counter key is absent, its field keeps the zero it was given by
            // CreateInstance.
            if (data.ContainsKey(GEMS_EARNED))
            {
                subResult = DeserializeMember(data, GEMS_EARNED, out model.GemsEarned);
                // Appending to the running result keeps the warnings from members that were read
                // earlier.
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            if (data.ContainsKey(GEMS_PURCHASED))
            {
                subResult = DeserializeMember(data, GEMS_PURCHASED, out model.GemsPurchased);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            if (data.ContainsKey(SILVER_ACQUIRED))
            {
                subResult = DeserializeMember(data, SILVER_ACQUIRED, out model.SilverAcquired);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            if (data.ContainsKey(SILVER_SPENT))
            {
                subResult = DeserializeMember(data, SILVER_SPENT, out model.SilverSpent);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            if (data.ContainsKey(SPARKS))
            {
                subResult = DeserializeMember(data, SPARKS, out model.Sparks);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            if (data.ContainsKey(INSTALL_DATE))
            {
                subResult = DeserializeMember(data, INSTALL_DATE, out model.InstallDate);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            // On an early return, any collection that has not been reached yet is still null, not
            // empty. For example, if reading Cards fails, Heroes, Currencies,
            // UnopenedBoosterPacks, Events and DailyBattleProgress stay null.
            if (data.ContainsKey(CARDS))
            {
                subResult = DeserializeMember(data, CARDS, out model.Cards);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            else
            {
                // A missing key gives a fresh empty dictionary. This matches DoSerialize, which
                // leaves empty collections out, so an empty collection written out comes back
                // empty.
                model.Cards = new Dictionary<string, int>();
            }

            if (data.ContainsKey(HEROES))
            {
                subResult = DeserializeMember(data, HEROES, out model.Heroes);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            else
            {
                model.Heroes = new Dictionary<string, int>();
            }

            if (data.ContainsKey(CURRENCIES))
            {
                subResult = DeserializeMember(data, CURRENCIES, out model.Currencies);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            else
            {
                model.Currencies = new Dictionary<string, int>();
            }

            if (data.ContainsKey(UNOPENED_BOOSTER_PACKS))
            {
                subResult = DeserializeMember(data, UNOPENED_BOOSTER_PACKS, out model.UnopenedBoosterPacks);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            else
            {
                model.UnopenedBoosterPacks = new List<UnopenedBoosterPack>();
            }

            if (data.ContainsKey(EVENTS))
            {
                subResult = DeserializeMember(data, EVENTS, out model.Events);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            else
            {
                model.Events = new Dictionary<string, EventProgress>();
            }
            
            // EventPoints has no else branch because an int field already defaults to zero.
            if (data.ContainsKey(EVENT_POINTS))
            {
                subResult = DeserializeMember(data, EVENT_POINTS, out model.EventPoints);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            
            // DailyBattleProgress is the last member read. Once every read has succeeded, each
            // collection field is non-null, either as read or as a new empty collection.
            if (data.ContainsKey(DAILY_BATTLES))
            {
                subResult = DeserializeMember(data, DAILY_BATTLES, out model.DailyBattleProgress);
                result += subResult;
                if (subResult.Failed)
                {
                    return result;
                }
            }
            else
            {
                model.DailyBattleProgress = new Dictionary<string, List<int>>();
            }

            // The returned result can be a success that still carries warnings appended from the
            // members read earlier.
            return result;
        }
    }

    /// <summary>
    /// Maps between the stored form, where card keys are strings, and the runtime inventory, where
    /// card keys are ints. All other collections are passed across by reference.
    /// </summary>
    public class PlayerInventoryDtoTranslator
    {
        /// <summary>
        /// For a DTO that came from a successful DoDeserialize, all collections are non-null. For a
        /// DTO built another way, Heroes, UnopenedBoosterPacks, Events and DailyBattleProgress pass
        /// through as null if they are null, while Cards and Currencies always become dictionaries.
        /// </summary>
        public virtual PlayerInventory FromDto(PlayerInventoryDto dto)
        {
            // Heroes, UnopenedBoosterPacks, Events and DailyBattleProgress keep the DTO's own
            // objects, so later changes made through the inventory also change what the DTO holds.
            var inventory = new PlayerInventory
            {
                Cards = BuildIntCardsFromStringCards(dto.Cards),
                Heroes = dto.Heroes,
                Currencies = dto.Currencies ?? new Dictionary<string, int>(),
                GemsEarned = dto.GemsEarned,
                GemsPurchased = dto.GemsPurchased,
                SilverAcquired = dto.SilverAcquired,
                SilverSpent = dto.SilverSpent,
                Sparks = dto.Sparks,
                InstallDate = dto.InstallDate,
                UnopenedBoosterPacks = dto.UnopenedBoosterPacks,
                Events = dto.Events,
                EventPoints = dto.EventPoints,
                DailyBattleProgress = dto.DailyBattleProgress
            };

            return inventory;
        }

        /// <summary>
        /// InstallDate is not copied here, so it is zero in the returned DTO and the serializer
        /// then leaves it out.
        /// </summary>
        public virtual PlayerInventoryDto ToDto(PlayerInventory playerInventory)
        {
            // Only Cards is rebuilt as a new dictionary. The other collections are the inventory's
            // own objects, so changing them before serialization changes what is written.
            var inventoryDto = new PlayerInventoryDto
            {
                Cards = BuildStringCardsFromIntCards(playerInventory.Cards),
                Heroes = playerInventory.Heroes,
                Currencies = playerInventory.Currencies,
                GemsEarned = playerInventory.GemsEarned,
                GemsPurchased = playerInventory.GemsPurchased,
                SilverAcquired = playerInventory.SilverAcquired,
                SilverSpent = playerInventory.SilverSpent,
                Sparks = playerInventory.Sparks,
                UnopenedBoosterPacks = playerInventory.UnopenedBoosterPacks,
                Events = playerInventory.Events,
                EventPoints = playerInventory.EventPoints,
                DailyBattleProgress = playerInventory.DailyBattleProgress
                };

            return inventoryDto;
        }
        
        /// <summary>
        /// A null input gives an empty dictionary. Keys are written with the invariant culture, so
        /// 1234 always becomes "1234" whatever the locale.
        /// </summary>
        private static Dictionary<string, int> BuildStringCardsFromIntCards(Dictionary<int, int> intCards)
        {
            // A new dictionary is built on every call, so the result never shares state with the
            // runtime card dictionary.
            var stringCards = new Dictionary<string, int>();

            if (intCards == null)
            {
                return stringCards;
            }

            foreach (int guid in intCards.Keys)
            {
                // Distinct int keys always give distinct invariant strings, so this Add cannot
                // fail on a duplicate key.
                stringCards.Add(guid.ToString(CultureInfo.InvariantCulture), intCards[guid]);
            }

            return stringCards;
        }
        /// <summary>
        /// int.Parse throws on any key that is not an integer. It uses the current culture, unlike
        /// the writer above. A null input gives an empty dictionary.
        /// </summary>
        private static Dictionary<int, int> BuildIntCardsFromStringCards(Dictionary<string, int> stringCards)
        {
            var intCards = new Dictionary<int, int>();

            if (stringCards == null)
            {
                return intCards;
            }

            foreach (string guid in stringCards.Keys)
            {
                // Keys that differ as strings can parse to the same number; for example, "0012"
                // and "12" both give 12, and the second Add then throws ArgumentException. A
                // number outside the int range, such as "2147483648", throws OverflowException.
                var convertedGuid = int.Parse(guid);
                intCards.Add(convertedGuid, stringCards[guid]);
            }

            return intCards;
        }
    }
}
