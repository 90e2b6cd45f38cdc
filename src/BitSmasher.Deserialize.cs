/*
 * Turns a numeric type key into a call to the reader for one serialized type, as the read hook of
 * a protobuf-net TypeModel subclass. protobuf-net calls Deserialize with a type key, the existing
 * instance or null, and the ProtoReader that holds the pending data. One switch picks the matching
 * Read overload by casting the instance, or calls a numbered helper for keys that carry no type
 * comment, and returns that call's result. Keys 0 to 455 each have a case, grouped by namespace:
 * queries, components, effects, core engine types, persisted data and transfer objects. Any other
 * key yields null.
 */
using System;


using BravoNor.Engine;

using BravoNor.Engine.Components;

using BravoNor.Engine.Components.Data;

using BravoNor.Engine.Data;

using BravoNor.Engine.Dtos;

using BravoNor.Engine.Effects;

using BravoNor.Engine.Queries;

using BravoNor.Engine.Records;

using BravoNor.Engine.Utilities;

    public sealed partial class BitSmasher : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Overrides the protobuf-net method that reads one object for a model key. The method
        /// keeps no state and reads nothing itself. The reader chosen by the switch consumes from
        /// source, and its return value is passed back unchanged. The only path that does not call
        /// out is the default branch, so an unknown key gives null with source untouched. Because
        /// protobuf-net pairs this method with the key it assigns to each type, the number beside a
        /// type here must stay the number that lookup yields for it; otherwise the data would be
        /// read by the wrong reader.
        /// </summary>
        protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
        {
            // Order of labels has no effect on matching in a C# switch, so the default label
            // written first does not shadow the cases below it, and each key matches exactly one
            // label. Keys are written in hexadecimal and rise by one per case, so a label reads
            // straight as a decimal index: 0x001E is 30, 0x0100 is 256 and 0x01C7 is 455. Every
            // case ends in a return, so nothing falls through from one case into the next.
            switch (key)
            {
                // Every value from 0 through 0x01C7 (455) has its own case, so only out-of-range
                // keys reach this label. Examples are -1, or 456 written as 0x01C8. A case deleted
                // from the list would also land here, turning a readable type into a silent null.
                default:
                    // Returning null rather than throwing leaves the caller to decide what an
                    // unrecognized key means. Since no Read call runs, no bytes of the pending
                    // object are consumed and the reader stays exactly where the caller left it.
                    return null;
                // Keys 0x0000 through 0x003A (0 to 58) cover the types in the Queries namespace.
                // Each case has the same two-line shape: cast value to the type named in the
                // trailing comment, then pass it with source to Read and return the result. The
                // comment is only a label; the cast alone decides behavior, so any change to a
                // case must change both together.
                case 0x0000: // BravoNor.Engine.Queries.CompositeQuery
                    // The cast does two jobs. At compile time it picks the Read overload whose
                    // first parameter is CompositeQuery. At run time it checks value: for a class
                    // type a null value passes as a null reference, an instance of CompositeQuery
                    // or a type derived from it passes, and an object of an unrelated type throws
                    // InvalidCastException before source is read. So Deserialize(0, null, reader)
                    // reaches Read((CompositeQuery)null, reader).
                    return Read((global::BravoNor.Engine.Queries.CompositeQuery)value, source);
                case 0x0001: // BravoNor.Engine.Queries.OnTerrainQuery
                    // Key 0x0001 (1). Whatever object the caller supplies for key 1 must fit
                    // OnTerrainQuery. Whether value is null or an existing instance, it is passed
                    // to Read as is, and this method does not inspect it beyond the cast.
                    return Read((global::BravoNor.Engine.Queries.OnTerrainQuery)value, source);
                case 0x0002: // BravoNor.Engine.Queries.NotQuery
                    return Read((global::BravoNor.Engine.Queries.NotQuery)value, source);
                case 0x0003: // BravoNor.Engine.Queries.EffectSourceQuery
                    return Read((global::BravoNor.Engine.Queries.EffectSourceQuery)value, source);
                case 0x0004: // BravoNor.Engine.Queries.EffectEntityOwnerWillTriggerEffectsQuery
                    // Key 0x0004 (4). This type and EffectEntityOwnerIsAliveQuery at key 0x0008
                    // share a long name stem, but each has its own key and its own Read overload.
                    // The switch never matches on names, so similar names cannot route data to the
                    // wrong reader; only a wrong key can.
                    return Read((global::BravoNor.Engine.Queries.EffectEntityOwnerWillTriggerEffectsQuery)value, source);
                case 0x0005: // BravoNor.Engine.Queries.LaneWithoutFighterForPlayerQuery
                    return Read((global::BravoNor.Engine.Queries.LaneWithoutFighterForPlayerQuery)value, source);
                case 0x0006: // BravoNor.Engine.Queries.OpponentQuery
                    return Read((global::BravoNor.Engine.Queries.OpponentQuery)value, source);
                case 0x0007: // BravoNor.Engine.Queries.SelfQuery
                    return Read((global::BravoNor.Engine.Queries.SelfQuery)value, source);
                case 0x0008: // BravoNor.Engine.Queries.EffectEntityOwnerIsAliveQuery
                    return Read((global::BravoNor.Engine.Queries.EffectEntityOwnerIsAliveQuery)value, source);
                case 0x0009: // BravoNor.Engine.Queries.HasComponentQuery
                    return Read((global::BravoNor.Engine.Queries.HasComponentQuery)value, source);
                case 0x000A: // BravoNor.Engine.Queries.InLaneQuery
                    return Read((global::BravoNor.Engine.Queries.InLaneQuery)value, source);
                case 0x000B: // BravoNor.Engine.Queries.NullQuery
                    // Key 0x000B (11). Even a type whose name suggests an empty query has its own
                    // key and reader. If this case were removed, key 11 would fall to the default
                    // branch and return null without reading, leaving the encoded NullQuery in
                    // source.
                    return Read((global::BravoNor.Engine.Queries.NullQuery)value, source);
                case 0x000C: // BravoNor.Engine.Queries.TargetQuery
                    return Read((global::BravoNor.Engine.Queries.TargetQuery)value, source);
                case 0x000D: // BravoNor.Engine.Queries.ZeroHealthQuery
                    return Read((global::BravoNor.Engine.Queries.ZeroHealthQuery)value, source);
                case 0x000E: // BravoNor.Engine.Queries.LaneOfIndexQuery
                    return Read((global::BravoNor.Engine.Queries.LaneOfIndexQuery)value, source);
                case 0x000F: // BravoNor.Engine.Queries.LacksComponentQuery
                    // Key 0x000F (15), LacksComponentQuery, sits apart from HasComponentQuery at
                    // key 0x0009 (9). The two keys are six apart, and nothing here ties related
                    // types to neighboring numbers. Keys follow the order of the list, not any
                    // grouping by meaning.
                    return Read((global::BravoNor.Engine.Queries.LacksComponentQuery)value, source);
                case 0x0010: // BravoNor.Engine.Queries.WillTriggerEffectsQuery
                    return Read((global::BravoNor.Engine.Queries.WillTriggerEffectsQuery)value, source);
                case 0x0011: // BravoNor.Engine.Queries.FighterQuery
                    return Read((global::BravoNor.Engine.Queries.FighterQuery)value, source);
                case 0x0012: // BravoNor.Engine.Queries.IsTargetableInFieldOfPlayQuery
                    return Read((global::BravoNor.Engine.Queries.IsTargetableInFieldOfPlayQuery)value, source);
                case 0x0013: // BravoNor.Engine.Queries.OpenLaneQuery
                    return Read((global::BravoNor.Engine.Queries.OpenLaneQuery)value, source);
                case 0x0014: // BravoNor.Engine.Queries.SubtypeQuery
                    return Read((global::BravoNor.Engine.Queries.SubtypeQuery)value, source);
                case 0x0015: // BravoNor.Engine.Queries.CustomTagQuery
                    return Read((global::BravoNor.Engine.Queries.CustomTagQuery)value, source);
                case 0x0016: // BravoNor.Engine.Queries.SameLaneQuery
                    // Keys 0x0016, 0x0017 and 0x0018 (22, 23, 24) belong to SameLaneQuery,
                    // InSameLaneQuery and SameLaneAsTargetQuery. These are three distinct types,
                    // so data written under one key can only be read back through that key's own
                    // overload. Swapping two of these labels would compile and still read each
                    // payload with the wrong reader.
                    return Read((global::BravoNor.Engine.Queries.SameLaneQuery)value, source);
                case 0x0017: // BravoNor.Engine.Queries.InSameLaneQuery
                    return Read((global::BravoNor.Engine.Queries.InSameLaneQuery)value, source);
                case 0x0018: // BravoNor.Engine.Queries.SameLaneAsTargetQuery
                    return Read((global::BravoNor.Engine.Queries.SameLaneAsTargetQuery)value, source);
                case 0x0019: // BravoNor.Engine.Queries.InAdjacentLaneQuery
                    return Read((global::BravoNor.Engine.Queries.InAdjacentLaneQuery)value, source);
                case 0x001A: // BravoNor.Engine.Queries.InFrontSameLaneQuery
                    return Read((global::BravoNor.Engine.Queries.InFrontSameLaneQuery)value, source);
                case 0x001B: // BravoNor.Engine.Queries.BehindSameLaneQuery
                    return Read((global::BravoNor.Engine.Queries.BehindSameLaneQuery)value, source);
                case 0x001C: // BravoNor.Engine.Queries.InUnopposedLaneQuery
                    return Read((global::BravoNor.Engine.Queries.InUnopposedLaneQuery)value, source);
                case 0x001D: // BravoNor.Engine.Queries.SourceQuery
                    return Read((global::BravoNor.Engine.Queries.SourceQuery)value, source);
                case 0x001E: // BravoNor.Engine.Queries.AttackComparisonQuery
                    // Keys 0x001E, 0x001F and 0x0020 (30, 31, 32) begin a run of comparison query
                    // types. Later ones, DamageTakenComparisonQuery at 0x0027 (39),
                    // SunCostComparisonQuery at 0x0031 (49) and SunCostPlusNComparisonQuery at
                    // 0x0036 (54), are spread through the rest of the range rather than kept
                    // together.
                    return Read((global::BravoNor.Engine.Queries.AttackComparisonQuery)value, source);
                case 0x001F: // BravoNor.Engine.Queries.HealthComparisonQuery
                    return Read((global::BravoNor.Engine.Queries.HealthComparisonQuery)value, source);
                case 0x0020: // BravoNor.Engine.Queries.SunCounterComparisonQuery
                    return Read((global::BravoNor.Engine.Queries.SunCounterComparisonQuery)value, source);
                case 0x0021: // BravoNor.Engine.Queries.IsAliveQuery
                    return Read((global::BravoNor.Engine.Queries.IsAliveQuery)value, source);
                case 0x0022: // BravoNor.Engine.Queries.InHandQuery
                    return Read((global::BravoNor.Engine.Queries.InHandQuery)value, source);
                case 0x0023: // BravoNor.Engine.Queries.AdjacentLaneQuery
                    return Read((global::BravoNor.Engine.Queries.AdjacentLaneQuery)value, source);
                case 0x0024: // BravoNor.Engine.Queries.TrickQuery
                    return Read((global::BravoNor.Engine.Queries.TrickQuery)value, source);
                case 0x0025: // BravoNor.Engine.Queries.InLaneSameAsLaneQuery
                    return Read((global::BravoNor.Engine.Queries.InLaneSameAsLaneQuery)value, source);
                case 0x0026: // BravoNor.Engine.Queries.InLaneAdjacentToLaneQuery
                    return Read((global::BravoNor.Engine.Queries.InLaneAdjacentToLaneQuery)value, source);
                case 0x0027: // BravoNor.Engine.Queries.DamageTakenComparisonQuery
                    return Read((global::BravoNor.Engine.Queries.DamageTakenComparisonQuery)value, source);
                case 0x0028: // BravoNor.Engine.Queries.PlayerWithEmptyDeckQuery
                    return Read((global::BravoNor.Engine.Queries.PlayerWithEmptyDeckQuery)value, source);
                case 0x0029: // BravoNor.Engine.Queries.IsActiveQuery
                    return Read((global::BravoNor.Engine.Queries.IsActiveQuery)value, source);
                case 0x002A: // BravoNor.Engine.Queries.WillTriggerOnDeathEffectsQuery
                    return Read((global::BravoNor.Engine.Queries.WillTriggerOnDeathEffectsQuery)value, source);
                case 0x002B: // BravoNor.Engine.Queries.ModifiedAttackQuery
                    return Read((global::BravoNor.Engine.Queries.ModifiedAttackQuery)value, source);
                case 0x002C: // BravoNor.Engine.Queries.ModifiedHealthQuery
                    return Read((global::BravoNor.Engine.Queries.ModifiedHealthQuery)value, source);
                case 0x002D: // BravoNor.Engine.Queries.CardGuidQuery
                    return Read((global::BravoNor.Engine.Queries.CardGuidQuery)value, source);
                case 0x002E: // BravoNor.Engine.Queries.HasNamedAbilityQuery
                    return Read((global::BravoNor.Engine.Queries.HasNamedAbilityQuery)value, source);
                case 0x002F: // BravoNor.Engine.Queries.CardsInHandQuery
                    return Read((global::BravoNor.Engine.Queries.CardsInHandQuery)value, source);
                case 0x0030: // BravoNor.Engine.Queries.LaneWithTeamupQuery
                    return Read((global::BravoNor.Engine.Queries.LaneWithTeamupQuery)value, source);
                case 0x0031: // BravoNor.Engine.Queries.SunCostComparisonQuery
                    return Read((global::BravoNor.Engine.Queries.SunCostComparisonQuery)value, source);
                case 0x0032: // BravoNor.Engine.Queries.KilledByQuery
                    return Read((global::BravoNor.Engine.Queries.KilledByQuery)value, source);
                case 0x0033: // BravoNor.Engine.Queries.TargetableInPlayFighterQuery
                    return Read((global::BravoNor.Engine.Queries.TargetableInPlayFighterQuery)value, source);
                case 0x0034: // BravoNor.Engine.Queries.SubsetQuery
                    return Read((global::BravoNor.Engine.Queries.SubsetQuery)value, source);
                case 0x0035: // BravoNor.Engine.Queries.AlwaysMatchesQuery
                    return Read((global::BravoNor.Engine.Queries.AlwaysMatchesQuery)value, source);
                case 0x0036: // BravoNor.Engine.Queries.SunCostPlusNComparisonQuery
                    return Read((global::BravoNor.Engine.Queries.SunCostPlusNComparisonQuery)value, source);
                case 0x0037: // BravoNor.Engine.Queries.TurnCountQuery
                    return Read((global::BravoNor.Engine.Queries.TurnCountQuery)value, source);
                case 0x0038: // BravoNor.Engine.Queries.DrawnCardQuery
                    return Read((global::BravoNor.Engine.Queries.DrawnCardQuery)value, source);
                case 0x0039: // BravoNor.Engine.Queries.CompositeAllQuery
                    // CompositeAllQuery (0x0039, 57) and CompositeAnyQuery (0x003A, 58) have keys
                    // separate from CompositeQuery at key 0. The overload is fixed by the cast,
                    // not by the runtime type of value. If CompositeAllQuery derives from
                    // CompositeQuery, calling Deserialize(0, anAllQuery, reader) still runs the
                    // CompositeQuery reader, and only key 57 reaches the CompositeAllQuery one.
                    return Read((global::BravoNor.Engine.Queries.CompositeAllQuery)value, source);
                case 0x003A: // BravoNor.Engine.Queries.CompositeAnyQuery
                    return Read((global::BravoNor.Engine.Queries.CompositeAnyQuery)value, source);
                // Keys 0x003B through 0x00F2 (59 to 242) cover the Components namespace, the
                // largest block in the switch at 184 keys. The first component key is one more
                // than the last query key, 0x003A + 1 = 0x003B, so the numbering runs straight on
                // from one namespace to the next.
                case 0x003B: // BravoNor.Engine.Components.MarkerComponent
                    return Read((global::BravoNor.Engine.Components.MarkerComponent)value, source);
                case 0x003C: // BravoNor.Engine.Components.Condition
                    return Read((global::BravoNor.Engine.Components.Condition)value, source);
                case 0x003D: // BravoNor.Engine.Components.Lane
                    return Read((global::BravoNor.Engine.Components.Lane)value, source);
                case 0x003E: // BravoNor.Engine.Components.Terrain
                    // Key 0x003E (62) is Terrain. WaterTerrain at 0x0083 (131), GrassTerrain at
                    // 0x0089 (137) and HighgroundTerrain at 0x008A (138) have their own keys. An
                    // instance of any of them passed with key 62 goes to the Terrain overload if
                    // the cast succeeds, since the key alone picks the branch.
                    return Read((global::BravoNor.Engine.Components.Terrain)value, source);
                case 0x003F: // BravoNor.Engine.Components.DamageEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.DamageEffectDescriptor)value, source);
                case 0x0040: // BravoNor.Engine.Components.ActiveTargets
                    return Read((global::BravoNor.Engine.Components.ActiveTargets)value, source);
                case 0x0041: // BravoNor.Engine.Components.Attack
                    return Read((global::BravoNor.Engine.Components.Attack)value, source);
                case 0x0042: // BravoNor.Engine.Components.EffectDescriptor
                    return Read((global::BravoNor.Engine.Components.EffectDescriptor)value, source);
                case 0x0043: // BravoNor.Engine.Components.Card
                    // Key 0x0043 (67). The Card overload runs only for this key. Card data
                    // embedded inside another type is reached through that type's own reader, not
                    // through this switch, unless that reader calls back into the model with key
                    // 67.
                    return Read((global::BravoNor.Engine.Components.Card)value, source);
                case 0x0044: // BravoNor.Engine.Components.Deck
                    return Read((global::BravoNor.Engine.Components.Deck)value, source);
                case 0x0045: // BravoNor.Engine.Components.DeckAssociation
                    // Deck (0x0044, 68) and DeckAssociation (0x0045, 69) sit side by side. The
                    // same pairing shows up for DiscardPile (70) and DiscardPileAssociation (71),
                    // and for Hand (77) and HandAssociation (78). The reader used still depends
                    // only on which of the two keys is passed.
                    return Read((global::BravoNor.Engine.Components.DeckAssociation)value, source);
                case 0x0046: // BravoNor.Engine.Components.DiscardPile
                    return Read((global::BravoNor.Engine.Components.DiscardPile)value, source);
                case 0x0047: // BravoNor.Engine.Components.DiscardPileAssociation
                    return Read((global::BravoNor.Engine.Components.DiscardPileAssociation)value, source);
                case 0x0048: // BravoNor.Engine.Components.DiscardPileElement
                    return Read((global::BravoNor.Engine.Components.DiscardPileElement)value, source);
                case 0x0049: // BravoNor.Engine.Components.DrawConfig
                    return Read((global::BravoNor.Engine.Components.DrawConfig)value, source);
                case 0x004A: // BravoNor.Engine.Components.EntityAssociation
                    return Read((global::BravoNor.Engine.Components.EntityAssociation)value, source);
                case 0x004B: // BravoNor.Engine.Components.EffectEntity
                    return Read((global::BravoNor.Engine.Components.EffectEntity)value, source);
                case 0x004C: // BravoNor.Engine.Components.EntityFilter
                    return Read((global::BravoNor.Engine.Components.EntityFilter)value, source);
                case 0x004D: // BravoNor.Engine.Components.Hand
                    return Read((global::BravoNor.Engine.Components.Hand)value, source);
                case 0x004E: // BravoNor.Engine.Components.HandAssociation
                    return Read((global::BravoNor.Engine.Components.HandAssociation)value, source);
                case 0x004F: // BravoNor.Engine.Components.HandElement
                    return Read((global::BravoNor.Engine.Components.HandElement)value, source);
                case 0x0050: // BravoNor.Engine.Components.Health
                    return Read((global::BravoNor.Engine.Components.Health)value, source);
                case 0x0051: // BravoNor.Engine.Components.Hero
                    return Read((global::BravoNor.Engine.Components.Hero)value, source);
                case 0x0052: // BravoNor.Engine.Components.LaneElement
                    // Key 0x0052 (82) is LaneElement. Lane has its own key, 0x003D (61). The
                    // element types for hand (0x004F, 79), discard pile (0x0048, 72), one-time
                    // effect zone (0x0054, 84), superpower pool (0x0093, 147) and deck (0x00C0,
                    // 192) likewise each have their own key.
                    return Read((global::BravoNor.Engine.Components.LaneElement)value, source);
                case 0x0053: // BravoNor.Engine.Components.OneTimeEffectZone
                    return Read((global::BravoNor.Engine.Components.OneTimeEffectZone)value, source);
                case 0x0054: // BravoNor.Engine.Components.OneTimeEffectZoneElement
                    return Read((global::BravoNor.Engine.Components.OneTimeEffectZoneElement)value, source);
                case 0x0055: // BravoNor.Engine.Components.OrderedCardPool
                    return Read((global::BravoNor.Engine.Components.OrderedCardPool)value, source);
                case 0x0056: // BravoNor.Engine.Components.Owner
                    return Read((global::BravoNor.Engine.Components.Owner)value, source);
                case 0x0057: // BravoNor.Engine.Components.SunCoins
                    return Read((global::BravoNor.Engine.Components.SunCoins)value, source);
                case 0x0058: // BravoNor.Engine.Components.SunCost
                    return Read((global::BravoNor.Engine.Components.SunCost)value, source);
                case 0x0059: // BravoNor.Engine.Components.SunCounter
                    return Read((global::BravoNor.Engine.Components.SunCounter)value, source);
                case 0x005A: // BravoNor.Engine.Components.SuperBlocker
                    return Read((global::BravoNor.Engine.Components.SuperBlocker)value, source);
                case 0x005B: // BravoNor.Engine.Components.SuperpowerPool
                    return Read((global::BravoNor.Engine.Components.SuperpowerPool)value, source);
                case 0x005C: // BravoNor.Engine.Components.SuperpowerPoolAssociation
                    return Read((global::BravoNor.Engine.Components.SuperpowerPoolAssociation)value, source);
                case 0x005D: // BravoNor.Engine.Components.Targets
                    return Read((global::BravoNor.Engine.Components.Targets)value, source);
                case 0x005E: // BravoNor.Engine.Components.TurnCounter
                    return Read((global::BravoNor.Engine.Components.TurnCounter)value, source);
                case 0x005F: // BravoNor.Engine.Components.EffectEntitiesDescriptor
                    // Key 0x005F (95) is EffectEntitiesDescriptor. EffectEntities is at 0x0079
                    // (121) and EffectEntity at 0x004B (75). Three types that differ by a few
                    // letters are kept apart only by their keys and their Read overload parameter
                    // types.
                    return Read((global::BravoNor.Engine.Components.EffectEntitiesDescriptor)value, source);
                case 0x0060: // BravoNor.Engine.Components.ScriptedPlay
                    return Read((global::BravoNor.Engine.Components.ScriptedPlay)value, source);
                case 0x0061: // BravoNor.Engine.Components.OrderedScriptedPlays
                    return Read((global::BravoNor.Engine.Components.OrderedScriptedPlays)value, source);
                case 0x0062: // BravoNor.Engine.Components.Rarity
                    return Read((global::BravoNor.Engine.Components.Rarity)value, source);
                case 0x0063: // BravoNor.Engine.Components.CreateLane
                    return Read((global::BravoNor.Engine.Components.CreateLane)value, source);
                case 0x0064: // BravoNor.Engine.Components.EffectEntityGrouping
                    return Read((global::BravoNor.Engine.Components.EffectEntityGrouping)value, source);
                case 0x0065: // BravoNor.Engine.Components.MoveCardToTopOfDeck
                    return Read((global::BravoNor.Engine.Components.MoveCardToTopOfDeck)value, source);
                case 0x0066: // BravoNor.Engine.Components.ForcedSuperblock
                    return Read((global::BravoNor.Engine.Components.ForcedSuperblock)value, source);
                case 0x0067: // BravoNor.Engine.Components.Subtypes
                    return Read((global::BravoNor.Engine.Components.Subtypes)value, source);
                case 0x0068: // BravoNor.Engine.Components.Tags
                    return Read((global::BravoNor.Engine.Components.Tags)value, source);
                case 0x0069: // BravoNor.Engine.Components.GrantableAbility
                    return Read((global::BravoNor.Engine.Components.GrantableAbility)value, source);
                case 0x006A: // BravoNor.Engine.Components.Armor
                    return Read((global::BravoNor.Engine.Components.Armor)value, source);
                case 0x006B: // BravoNor.Engine.Components.LaneCombatHistory
                    return Read((global::BravoNor.Engine.Components.LaneCombatHistory)value, source);
                case 0x006C: // BravoNor.Engine.Components.LethalDamageList
                    return Read((global::BravoNor.Engine.Components.LethalDamageList)value, source);
                case 0x006D: // BravoNor.Engine.Components.Player
                    return Read((global::BravoNor.Engine.Components.Player)value, source);
                case 0x006E: // BravoNor.Engine.Components.SuperBlockHistory
                    return Read((global::BravoNor.Engine.Components.SuperBlockHistory)value, source);
                case 0x006F: // BravoNor.Engine.Components.MinHealthSource
                    return Read((global::BravoNor.Engine.Components.MinHealthSource)value, source);
                case 0x0070: // BravoNor.Engine.Components.EffectValueDescriptor
                    return Read((global::BravoNor.Engine.Components.EffectValueDescriptor)value, source);
                case 0x0071: // BravoNor.Engine.Components.SplashDamage
                    return Read((global::BravoNor.Engine.Components.SplashDamage)value, source);
                case 0x0072: // BravoNor.Engine.Components.Multiplier
                    // Key 0x0072 (114) is Multiplier. The named multiplier types follow later at
                    // 0x007B through 0x0081 (123 to 129): HeroHealthMultiplier, QueryMultiplier,
                    // TargetAttackMultiplier, TargetHealthMultiplier, SunGainedMultiplier,
                    // TargetAttackOrHealthMultiplier and DrawnCardCostMultiplier. Each routes only
                    // to its own overload.
                    return Read((global::BravoNor.Engine.Components.Multiplier)value, source);
                case 0x0073: // BravoNor.Engine.Components.DamageEffectRedirectorContext
                    return Read((global::BravoNor.Engine.Components.DamageEffectRedirectorContext)value, source);
                case 0x0074: // BravoNor.Engine.Components.ShowTriggeredIcon
                    return Read((global::BravoNor.Engine.Components.ShowTriggeredIcon)value, source);
                case 0x0075: // BravoNor.Engine.Components.TurnTimer
                    return Read((global::BravoNor.Engine.Components.TurnTimer)value, source);
                case 0x0076: // BravoNor.Engine.Components.InLimbo
                    return Read((global::BravoNor.Engine.Components.InLimbo)value, source);
                case 0x0077: // BravoNor.Engine.Components.CreationSource
                    return Read((global::BravoNor.Engine.Components.CreationSource)value, source);
                case 0x0078: // BravoNor.Engine.Components.CardIdQueue
                    return Read((global::BravoNor.Engine.Components.CardIdQueue)value, source);
                case 0x0079: // BravoNor.Engine.Components.EffectEntities
                    return Read((global::BravoNor.Engine.Components.EffectEntities)value, source);
                case 0x007A: // BravoNor.Engine.Components.HeraldEntities
                    return Read((global::BravoNor.Engine.Components.HeraldEntities)value, source);
                case 0x007B: // BravoNor.Engine.Components.HeroHealthMultiplier
                    return Read((global::BravoNor.Engine.Components.HeroHealthMultiplier)value, source);
                case 0x007C: // BravoNor.Engine.Components.QueryMultiplier
                    return Read((global::BravoNor.Engine.Components.QueryMultiplier)value, source);
                case 0x007D: // BravoNor.Engine.Components.TargetAttackMultiplier
                    return Read((global::BravoNor.Engine.Components.TargetAttackMultiplier)value, source);
                case 0x007E: // BravoNor.Engine.Components.TargetHealthMultiplier
                    return Read((global::BravoNor.Engine.Components.TargetHealthMultiplier)value, source);
                case 0x007F: // BravoNor.Engine.Components.SunGainedMultiplier
                    return Read((global::BravoNor.Engine.Components.SunGainedMultiplier)value, source);
                case 0x0080: // BravoNor.Engine.Components.TargetAttackOrHealthMultiplier
                    return Read((global::BravoNor.Engine.Components.TargetAttackOrHealthMultiplier)value, source);
                case 0x0081: // BravoNor.Engine.Components.DrawnCardCostMultiplier
                    return Read((global::BravoNor.Engine.Components.DrawnCardCostMultiplier)value, source);
                case 0x0082: // BravoNor.Engine.Components.Burst
                    return Read((global::BravoNor.Engine.Components.Burst)value, source);
                case 0x0083: // BravoNor.Engine.Components.WaterTerrain
                    return Read((global::BravoNor.Engine.Components.WaterTerrain)value, source);
                case 0x0084: // BravoNor.Engine.Components.Continuous
                    return Read((global::BravoNor.Engine.Components.Continuous)value, source);
                case 0x0085: // BravoNor.Engine.Components.DestroyCardEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.DestroyCardEffectDescriptor)value, source);
                case 0x0086: // BravoNor.Engine.Components.DiscardFromPlayTrigger
                    // Key 0x0086 (134), DiscardFromPlayTrigger, is the first of many trigger
                    // component types in this block. They include PlayTrigger (0x008E),
                    // RevealTrigger (0x0090), TurnStartTrigger (0x009A), DamageTrigger (0x009F)
                    // and others through DrawCardFromSubsetTrigger (0x00C4). None share a case;
                    // each key has one cast and one call.
                    return Read((global::BravoNor.Engine.Components.DiscardFromPlayTrigger)value, source);
                case 0x0087: // BravoNor.Engine.Components.ExtraAttackEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.ExtraAttackEffectDescriptor)value, source);
                case 0x0088: // BravoNor.Engine.Components.FaceDown
                    return Read((global::BravoNor.Engine.Components.FaceDown)value, source);
                case 0x0089: // BravoNor.Engine.Components.GrassTerrain
                    return Read((global::BravoNor.Engine.Components.GrassTerrain)value, source);
                case 0x008A: // BravoNor.Engine.Components.HighgroundTerrain
                    return Read((global::BravoNor.Engine.Components.HighgroundTerrain)value, source);
                case 0x008B: // BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor)value, source);
                case 0x008C: // BravoNor.Engine.Components.Plants
                    return Read((global::BravoNor.Engine.Components.Plants)value, source);
                case 0x008D: // BravoNor.Engine.Components.PlaysFaceDown
                    return Read((global::BravoNor.Engine.Components.PlaysFaceDown)value, source);
                case 0x008E: // BravoNor.Engine.Components.PlayTrigger
                    return Read((global::BravoNor.Engine.Components.PlayTrigger)value, source);
                case 0x008F: // BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor)value, source);
                case 0x0090: // BravoNor.Engine.Components.RevealTrigger
                    return Read((global::BravoNor.Engine.Components.RevealTrigger)value, source);
                case 0x0091: // BravoNor.Engine.Components.Slowed
                    return Read((global::BravoNor.Engine.Components.Slowed)value, source);
                case 0x0092: // BravoNor.Engine.Components.SlowEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.SlowEffectDescriptor)value, source);
                case 0x0093: // BravoNor.Engine.Components.SuperpowerPoolElement
                    return Read((global::BravoNor.Engine.Components.SuperpowerPoolElement)value, source);
                case 0x0094: // BravoNor.Engine.Components.Surprise
                    return Read((global::BravoNor.Engine.Components.Surprise)value, source);
                case 0x0095: // BravoNor.Engine.Components.TargetedEffectComponent
                    return Read((global::BravoNor.Engine.Components.TargetedEffectComponent)value, source);
                case 0x0096: // BravoNor.Engine.Components.TargetsCardAndLaneComponent
                    return Read((global::BravoNor.Engine.Components.TargetsCardAndLaneComponent)value, source);
                case 0x0097: // BravoNor.Engine.Components.Zombies
                    return Read((global::BravoNor.Engine.Components.Zombies)value, source);
                case 0x0098: // BravoNor.Engine.Components.Superpower
                    return Read((global::BravoNor.Engine.Components.Superpower)value, source);
                case 0x0099: // BravoNor.Engine.Components.FreeSunCost
                    return Read((global::BravoNor.Engine.Components.FreeSunCost)value, source);
                case 0x009A: // BravoNor.Engine.Components.TurnStartTrigger
                    return Read((global::BravoNor.Engine.Components.TurnStartTrigger)value, source);
                case 0x009B: // BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor)value, source);
                case 0x009C: // BravoNor.Engine.Components.Unplayable
                    return Read((global::BravoNor.Engine.Components.Unplayable)value, source);
                case 0x009D: // BravoNor.Engine.Components.Mulligan
                    return Read((global::BravoNor.Engine.Components.Mulligan)value, source);
                case 0x009E: // BravoNor.Engine.Components.InitialDraw
                    return Read((global::BravoNor.Engine.Components.InitialDraw)value, source);
                case 0x009F: // BravoNor.Engine.Components.DamageTrigger
                    return Read((global::BravoNor.Engine.Components.DamageTrigger)value, source);
                case 0x00A0: // BravoNor.Engine.Components.DeadlyDamage
                    return Read((global::BravoNor.Engine.Components.DeadlyDamage)value, source);
                case 0x00A1: // BravoNor.Engine.Components.MarkedForDeath
                    return Read((global::BravoNor.Engine.Components.MarkedForDeath)value, source);
                case 0x00A2: // BravoNor.Engine.Components.LaneCombatEndTrigger
                    return Read((global::BravoNor.Engine.Components.LaneCombatEndTrigger)value, source);
                case 0x00A3: // BravoNor.Engine.Components.DrawCardTrigger
                    return Read((global::BravoNor.Engine.Components.DrawCardTrigger)value, source);
                case 0x00A4: // BravoNor.Engine.Components.BuffTrigger
                    return Read((global::BravoNor.Engine.Components.BuffTrigger)value, source);
                case 0x00A5: // BravoNor.Engine.Components.CreateInFront
                    return Read((global::BravoNor.Engine.Components.CreateInFront)value, source);
                case 0x00A6: // BravoNor.Engine.Components.SlowedTrigger
                    return Read((global::BravoNor.Engine.Components.SlowedTrigger)value, source);
                case 0x00A7: // BravoNor.Engine.Components.DestroyCardTrigger
                    return Read((global::BravoNor.Engine.Components.DestroyCardTrigger)value, source);
                case 0x00A8: // BravoNor.Engine.Components.ExtraAttackTrigger
                    return Read((global::BravoNor.Engine.Components.ExtraAttackTrigger)value, source);
                case 0x00A9: // BravoNor.Engine.Components.HealTrigger
                    return Read((global::BravoNor.Engine.Components.HealTrigger)value, source);
                case 0x00AA: // BravoNor.Engine.Components.LaneCombatStartTrigger
                    return Read((global::BravoNor.Engine.Components.LaneCombatStartTrigger)value, source);
                case 0x00AB: // BravoNor.Engine.Components.CombatStartTrigger
                    return Read((global::BravoNor.Engine.Components.CombatStartTrigger)value, source);
                case 0x00AC: // BravoNor.Engine.Components.CombatEndTrigger
                    return Read((global::BravoNor.Engine.Components.CombatEndTrigger)value, source);
                case 0x00AD: // BravoNor.Engine.Components.Multishot
                    return Read((global::BravoNor.Engine.Components.Multishot)value, source);
                case 0x00AE: // BravoNor.Engine.Components.TriggeredThisTurn
                    return Read((global::BravoNor.Engine.Components.TriggeredThisTurn)value, source);
                case 0x00AF: // BravoNor.Engine.Components.OncePerTurnCondition
                    // OncePerTurnCondition (0x00AF, 175) and OncePerGameCondition (0x00B4, 180)
                    // sit near TriggeredThisTurn (0x00AE, 174) and TriggeredThisGame (0x00B3,
                    // 179). They are still four separate types with four separate keys and
                    // readers.
                    return Read((global::BravoNor.Engine.Components.OncePerTurnCondition)value, source);
                case 0x00B0: // BravoNor.Engine.Components.TurnIntoGravestoneEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.TurnIntoGravestoneEffectDescriptor)value, source);
                case 0x00B1: // BravoNor.Engine.Components.ShuffleGravestonesEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.ShuffleGravestonesEffectDescriptor)value, source);
                case 0x00B2: // BravoNor.Engine.Components.SurprisePhaseStartTrigger
                    return Read((global::BravoNor.Engine.Components.SurprisePhaseStartTrigger)value, source);
                case 0x00B3: // BravoNor.Engine.Components.TriggeredThisGame
                    return Read((global::BravoNor.Engine.Components.TriggeredThisGame)value, source);
                case 0x00B4: // BravoNor.Engine.Components.OncePerGameCondition
                    return Read((global::BravoNor.Engine.Components.OncePerGameCondition)value, source);
                case 0x00B5: // BravoNor.Engine.Components.DamageEffectRedirector
                    return Read((global::BravoNor.Engine.Components.DamageEffectRedirector)value, source);
                case 0x00B6: // BravoNor.Engine.Components.MoveTrigger
                    return Read((global::BravoNor.Engine.Components.MoveTrigger)value, source);
                case 0x00B7: // BravoNor.Engine.Components.DiesWhenDrawingOnEmpyDeck
                    // Key 0x00B7 (183). The cast names the type exactly as it is declared, so the
                    // spelling in both the cast and the trailing comment has to match that
                    // declaration, letter for letter, for the case to compile.
                    return Read((global::BravoNor.Engine.Components.DiesWhenDrawingOnEmpyDeck)value, source);
                case 0x00B8: // BravoNor.Engine.Components.SuperBlockCard
                    return Read((global::BravoNor.Engine.Components.SuperBlockCard)value, source);
                case 0x00B9: // BravoNor.Engine.Components.TurnInterruptTimer
                    return Read((global::BravoNor.Engine.Components.TurnInterruptTimer)value, source);
                case 0x00BA: // BravoNor.Engine.Components.TimedTurns
                    return Read((global::BravoNor.Engine.Components.TimedTurns)value, source);
                case 0x00BB: // BravoNor.Engine.Components.Dead
                    return Read((global::BravoNor.Engine.Components.Dead)value, source);
                case 0x00BC: // BravoNor.Engine.Components.Triggered
                    return Read((global::BravoNor.Engine.Components.Triggered)value, source);
                case 0x00BD: // BravoNor.Engine.Components.BoardAbility
                    return Read((global::BravoNor.Engine.Components.BoardAbility)value, source);
                case 0x00BE: // BravoNor.Engine.Components.PrimarySuperpower
                    return Read((global::BravoNor.Engine.Components.PrimarySuperpower)value, source);
                case 0x00BF: // BravoNor.Engine.Components.RevealPhaseEndTrigger
                    return Read((global::BravoNor.Engine.Components.RevealPhaseEndTrigger)value, source);
                case 0x00C0: // BravoNor.Engine.Components.DeckElement
                    return Read((global::BravoNor.Engine.Components.DeckElement)value, source);
                case 0x00C1: // BravoNor.Engine.Components.Environment
                    return Read((global::BravoNor.Engine.Components.Environment)value, source);
                case 0x00C2: // BravoNor.Engine.Components.EnterBoardTrigger
                    return Read((global::BravoNor.Engine.Components.EnterBoardTrigger)value, source);
                case 0x00C3: // BravoNor.Engine.Components.Unusable
                    return Read((global::BravoNor.Engine.Components.Unusable)value, source);
                case 0x00C4: // BravoNor.Engine.Components.DrawCardFromSubsetTrigger
                    return Read((global::BravoNor.Engine.Components.DrawCardFromSubsetTrigger)value, source);
                case 0x00C5: // BravoNor.Engine.Components.Blocking
                    return Read((global::BravoNor.Engine.Components.Blocking)value, source);
                case 0x00C6: // BravoNor.Engine.Components.RemovableEffectDescriptor
                    // Keys 0x00C6 through 0x00D5 (198 to 213) are a run of effect descriptor
                    // component types, from RemovableEffectDescriptor to
                    // ModifySunCostEffectDescriptor. Several have a counterpart in the Effects
                    // namespace with a key of its own, for example BuffEffectDescriptor at 0x00D3
                    // (211) and BuffEffect at 0x00FF (255).
                    return Read((global::BravoNor.Engine.Components.RemovableEffectDescriptor)value, source);
                case 0x00C7: // BravoNor.Engine.Components.DrawCardEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.DrawCardEffectDescriptor)value, source);
                case 0x00C8: // BravoNor.Engine.Components.HealEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.HealEffectDescriptor)value, source);
                case 0x00C9: // BravoNor.Engine.Components.AttackInLaneEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.AttackInLaneEffectDescriptor)value, source);
                case 0x00CA: // BravoNor.Engine.Components.GainSunEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.GainSunEffectDescriptor)value, source);
                case 0x00CB: // BravoNor.Engine.Components.CreateCardEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.CreateCardEffectDescriptor)value, source);
                case 0x00CC: // BravoNor.Engine.Components.CreateCardFromSubsetEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.CreateCardFromSubsetEffectDescriptor)value, source);
                case 0x00CD: // BravoNor.Engine.Components.DrawCardFromSubsetEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.DrawCardFromSubsetEffectDescriptor)value, source);
                case 0x00CE: // BravoNor.Engine.Components.TransformIntoCardFromSubsetEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.TransformIntoCardFromSubsetEffectDescriptor)value, source);
                case 0x00CF: // BravoNor.Engine.Components.ChargeBlockMeterEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.ChargeBlockMeterEffectDescriptor)value, source);
                case 0x00D0: // BravoNor.Engine.Components.CreateCardInDeckEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.CreateCardInDeckEffectDescriptor)value, source);
                case 0x00D1: // BravoNor.Engine.Components.DamageEffectRedirectorDescriptor
                    return Read((global::BravoNor.Engine.Components.DamageEffectRedirectorDescriptor)value, source);
                case 0x00D2: // BravoNor.Engine.Components.SetStatEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.SetStatEffectDescriptor)value, source);
                case 0x00D3: // BravoNor.Engine.Components.BuffEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.BuffEffectDescriptor)value, source);
                case 0x00D4: // BravoNor.Engine.Components.GrantAbilityEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.GrantAbilityEffectDescriptor)value, source);
                case 0x00D5: // BravoNor.Engine.Components.ModifySunCostEffectDescriptor
                    return Read((global::BravoNor.Engine.Components.ModifySunCostEffectDescriptor)value, source);
                case 0x00D6: // BravoNor.Engine.Components.DamageImmunity
                    return Read((global::BravoNor.Engine.Components.DamageImmunity)value, source);
                case 0x00D7: // BravoNor.Engine.Components.Deadly
                    return Read((global::BravoNor.Engine.Components.Deadly)value, source);
                case 0x00D8: // BravoNor.Engine.Components.Frenzy
                    return Read((global::BravoNor.Engine.Components.Frenzy)value, source);
                case 0x00D9: // BravoNor.Engine.Components.Truestrike
                    return Read((global::BravoNor.Engine.Components.Truestrike)value, source);
                case 0x00DA: // BravoNor.Engine.Components.Strikethrough
                    return Read((global::BravoNor.Engine.Components.Strikethrough)value, source);
                case 0x00DB: // BravoNor.Engine.Components.Afterlife
                    return Read((global::BravoNor.Engine.Components.Afterlife)value, source);
                case 0x00DC: // BravoNor.Engine.Components.MinHealth
                    return Read((global::BravoNor.Engine.Components.MinHealth)value, source);
                case 0x00DD: // BravoNor.Engine.Components.NoExtraAttacks
                    return Read((global::BravoNor.Engine.Components.NoExtraAttacks)value, source);
                case 0x00DE: // BravoNor.Engine.Components.GravestoneSpy
                    return Read((global::BravoNor.Engine.Components.GravestoneSpy)value, source);
                case 0x00DF: // BravoNor.Engine.Components.Teamup
                    return Read((global::BravoNor.Engine.Components.Teamup)value, source);
                case 0x00E0: // BravoNor.Engine.Components.Aquatic
                    return Read((global::BravoNor.Engine.Components.Aquatic)value, source);
                case 0x00E1: // BravoNor.Engine.Components.CanPlayFighterInSurprisePhase
                    return Read((global::BravoNor.Engine.Components.CanPlayFighterInSurprisePhase)value, source);
                case 0x00E2: // BravoNor.Engine.Components.Mustache
                    return Read((global::BravoNor.Engine.Components.Mustache)value, source);
                case 0x00E3: // BravoNor.Engine.Components.AttackOverride
                    return Read((global::BravoNor.Engine.Components.AttackOverride)value, source);
                case 0x00E4: // BravoNor.Engine.Components.TargetEntityFilter
                    // Keys 0x00E4 through 0x00E9 (228 to 233) are the entity filter types, from
                    // TargetEntityFilter to TargetLaneEntityFilter. EntityFilter itself is at
                    // 0x004C (76), and PrimaryTargetFilter and SecondaryTargetFilter are at 0x00ED
                    // and 0x00EE (237, 238).
                    return Read((global::BravoNor.Engine.Components.TargetEntityFilter)value, source);
                case 0x00E5: // BravoNor.Engine.Components.TriggerSourceFilter
                    return Read((global::BravoNor.Engine.Components.TriggerSourceFilter)value, source);
                case 0x00E6: // BravoNor.Engine.Components.TriggerTargetFilter
                    return Read((global::BravoNor.Engine.Components.TriggerTargetFilter)value, source);
                case 0x00E7: // BravoNor.Engine.Components.SelfEntityFilter
                    return Read((global::BravoNor.Engine.Components.SelfEntityFilter)value, source);
                case 0x00E8: // BravoNor.Engine.Components.SelfLaneEntityFilter
                    return Read((global::BravoNor.Engine.Components.SelfLaneEntityFilter)value, source);
                case 0x00E9: // BravoNor.Engine.Components.TargetLaneEntityFilter
                    return Read((global::BravoNor.Engine.Components.TargetLaneEntityFilter)value, source);
                case 0x00EA: // BravoNor.Engine.Components.PlayerInfoCondition
                    return Read((global::BravoNor.Engine.Components.PlayerInfoCondition)value, source);
                case 0x00EB: // BravoNor.Engine.Components.QueryEntityCondition
                    return Read((global::BravoNor.Engine.Components.QueryEntityCondition)value, source);
                case 0x00EC: // BravoNor.Engine.Components.EffectValueCondition
                    return Read((global::BravoNor.Engine.Components.EffectValueCondition)value, source);
                case 0x00ED: // BravoNor.Engine.Components.PrimaryTargetFilter
                    return Read((global::BravoNor.Engine.Components.PrimaryTargetFilter)value, source);
                case 0x00EE: // BravoNor.Engine.Components.SecondaryTargetFilter
                    return Read((global::BravoNor.Engine.Components.SecondaryTargetFilter)value, source);
                case 0x00EF: // BravoNor.Engine.Components.PrimaryTargets
                    // PrimaryTargets (0x00EF, 239) and SecondaryTargets (0x00F0, 240) are apart
                    // from Targets at 0x005D (93) and ActiveTargets at 0x0040 (64). Which of these
                    // four overloads runs depends only on the key, never on what value already
                    // holds.
                    return Read((global::BravoNor.Engine.Components.PrimaryTargets)value, source);
                case 0x00F0: // BravoNor.Engine.Components.SecondaryTargets
                    return Read((global::BravoNor.Engine.Components.SecondaryTargets)value, source);
                case 0x00F1: // BravoNor.Engine.Components.DrawOrder
                    return Read((global::BravoNor.Engine.Components.DrawOrder)value, source);
                case 0x00F2: // BravoNor.Engine.Components.CardPoolOverflow
                    // Key 0x00F2 (242) closes the Components block. A new component type placed
                    // after this line would have to take a key no other case uses, or the switch
                    // would not compile, since C# rejects duplicate case labels.
                    return Read((global::BravoNor.Engine.Components.CardPoolOverflow)value, source);
                // Keys 0x00F3 to 0x00F5 (243 to 245) are effect types in the BravoNor.Engine
                // namespace rather than in Effects. The casts use the full names so they do not
                // clash with types of the same name in the imported namespaces.
                case 0x00F3: // BravoNor.Engine.NonBlockingEffect
                    // Key 0x00F3 (243), the first of the three types named in the comment above.
                    // Here the cast target has a namespace one level shorter than the Effects
                    // types that follow.
                    return Read((global::BravoNor.Engine.NonBlockingEffect)value, source);
                case 0x00F4: // BravoNor.Engine.BlockingEffect
                    return Read((global::BravoNor.Engine.BlockingEffect)value, source);
                case 0x00F5: // BravoNor.Engine.UnresolvableBlockingEffect
                    return Read((global::BravoNor.Engine.UnresolvableBlockingEffect)value, source);
                // Keys 0x00F6 through 0x0156 (246 to 342) cover the Effects namespace, starting
                // with NullEffect at 246. Most cases cast to a non-generic type, but a few close
                // the generic PhaseEffect over a record type and get a key each.
                case 0x00F6: // BravoNor.Engine.Effects.NullEffect
                    return Read((global::BravoNor.Engine.Effects.NullEffect)value, source);
                case 0x00F7: // BravoNor.Engine.Effects.ChooseTargetBlockingEffect
                    return Read((global::BravoNor.Engine.Effects.ChooseTargetBlockingEffect)value, source);
                case 0x00F8: // BravoNor.Engine.Effects.EndOfTurnBlockingEffect
                    return Read((global::BravoNor.Engine.Effects.EndOfTurnBlockingEffect)value, source);
                case 0x00F9: // BravoNor.Engine.Effects.MainPhaseBlockingEffect
                    return Read((global::BravoNor.Engine.Effects.MainPhaseBlockingEffect)value, source);
                case 0x00FA: // BravoNor.Engine.Effects.MulliganPhaseBlockingEffect
                    return Read((global::BravoNor.Engine.Effects.MulliganPhaseBlockingEffect)value, source);
                case 0x00FB: // BravoNor.Engine.Effects.SuperblockPhaseBlockingEffect
                    return Read((global::BravoNor.Engine.Effects.SuperblockPhaseBlockingEffect)value, source);
                case 0x00FC: // BravoNor.Engine.Effects.SurprisePhaseBlockingEffect
                    return Read((global::BravoNor.Engine.Effects.SurprisePhaseBlockingEffect)value, source);
                case 0x00FD: // BravoNor.Engine.Effects.PrepopulateCardPoolEffect
                    return Read((global::BravoNor.Engine.Effects.PrepopulateCardPoolEffect)value, source);
                case 0x00FE: // BravoNor.Engine.Effects.AttackInLaneEffect
                    return Read((global::BravoNor.Engine.Effects.AttackInLaneEffect)value, source);
                case 0x00FF: // BravoNor.Engine.Effects.BuffEffect
                    return Read((global::BravoNor.Engine.Effects.BuffEffect)value, source);
                case 0x0100: // BravoNor.Engine.Effects.ChargeBlockMeterEffect
                    return Read((global::BravoNor.Engine.Effects.ChargeBlockMeterEffect)value, source);
                case 0x0101: // BravoNor.Engine.Effects.CheckDeathEffect
                    return Read((global::BravoNor.Engine.Effects.CheckDeathEffect)value, source);
                case 0x0102: // BravoNor.Engine.Effects.CheckFrenzyEffect
                    return Read((global::BravoNor.Engine.Effects.CheckFrenzyEffect)value, source);
                case 0x0103: // BravoNor.Engine.Effects.CheckSuperBlockEffect
                    return Read((global::BravoNor.Engine.Effects.CheckSuperBlockEffect)value, source);
                case 0x0104: // BravoNor.Engine.Effects.PhaseEffect<ChooseTargetPhaseEndRecord>
                    // Key 0x0104 (260). PhaseEffect over ChooseTargetPhaseEndRecord and
                    // PhaseEffect over ChooseTargetPhaseStartRecord at 0x0105 (261) are different
                    // closed types, so each has its own key and its own overload. The call binds
                    // to the most specific Read overload that accepts the closed type; if no
                    // overload accepts it, the call does not compile.
                    return Read((global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ChooseTargetPhaseEndRecord>)value, source);
                case 0x0105: // BravoNor.Engine.Effects.PhaseEffect<ChooseTargetPhaseStartRecord>
                    return Read((global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ChooseTargetPhaseStartRecord>)value, source);
                case 0x0106: // BravoNor.Engine.Effects.CombatPhaseEndEffect
                    return Read((global::BravoNor.Engine.Effects.CombatPhaseEndEffect)value, source);
                case 0x0107: // BravoNor.Engine.Effects.CombatPhasePreStartEffect
                    return Read((global::BravoNor.Engine.Effects.CombatPhasePreStartEffect)value, source);
                case 0x0108: // BravoNor.Engine.Effects.CombatPhaseStartEffect
                    return Read((global::BravoNor.Engine.Effects.CombatPhaseStartEffect)value, source);
                case 0x0109: // BravoNor.Engine.Effects.CreateCardEffect
                    return Read((global::BravoNor.Engine.Effects.CreateCardEffect)value, source);
                case 0x010A: // BravoNor.Engine.Effects.CreateCardFromSubsetEffect
                    return Read((global::BravoNor.Engine.Effects.CreateCardFromSubsetEffect)value, source);
                case 0x010B: // BravoNor.Engine.Effects.CreateCardInDeckEffect
                    return Read((global::BravoNor.Engine.Effects.CreateCardInDeckEffect)value, source);
                case 0x010C: // BravoNor.Engine.Effects.CreatedCardEffect
                    // CreatedCardEffect (0x010C, 268) differs from CreateCardEffect (0x0109, 265)
                    // by one letter. The keys, three apart, are what keep their payloads apart.
                    return Read((global::BravoNor.Engine.Effects.CreatedCardEffect)value, source);
                case 0x010D: // BravoNor.Engine.Effects.DamageEffect
                    return Read((global::BravoNor.Engine.Effects.DamageEffect)value, source);
                case 0x010E: // BravoNor.Engine.Effects.DeathByDeckEffect
                    return Read((global::BravoNor.Engine.Effects.DeathByDeckEffect)value, source);
                case 0x010F: // BravoNor.Engine.Effects.DestroyCardEffect
                    return Read((global::BravoNor.Engine.Effects.DestroyCardEffect)value, source);
                case 0x0110: // BravoNor.Engine.Effects.DiscardFromDeckEffect
                    return Read((global::BravoNor.Engine.Effects.DiscardFromDeckEffect)value, source);
                case 0x0111: // BravoNor.Engine.Effects.DiscardFromPlayEffect
                    return Read((global::BravoNor.Engine.Effects.DiscardFromPlayEffect)value, source);
                case 0x0112: // BravoNor.Engine.Effects.DiscardSuperpowerCardEffect
                    return Read((global::BravoNor.Engine.Effects.DiscardSuperpowerCardEffect)value, source);
                case 0x0113: // BravoNor.Engine.Effects.DrawCardAbilityEffect
                    return Read((global::BravoNor.Engine.Effects.DrawCardAbilityEffect)value, source);
                case 0x0114: // BravoNor.Engine.Effects.DrawCardEffect
                    return Read((global::BravoNor.Engine.Effects.DrawCardEffect)value, source);
                case 0x0115: // BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect
                    return Read((global::BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect)value, source);
                case 0x0116: // BravoNor.Engine.Effects.DrawCardFromSubsetEffect
                    return Read((global::BravoNor.Engine.Effects.DrawCardFromSubsetEffect)value, source);
                case 0x0117: // BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect
                    return Read((global::BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect)value, source);
                case 0x0118: // BravoNor.Engine.Effects.EndMulliganEffect
                    return Read((global::BravoNor.Engine.Effects.EndMulliganEffect)value, source);
                case 0x0119: // BravoNor.Engine.Effects.ExtraAttackEffect
                    return Read((global::BravoNor.Engine.Effects.ExtraAttackEffect)value, source);
                case 0x011A: // BravoNor.Engine.Effects.GrantAbilityEffect
                    return Read((global::BravoNor.Engine.Effects.GrantAbilityEffect)value, source);
                case 0x011B: // BravoNor.Engine.Effects.GainSunEffect
                    return Read((global::BravoNor.Engine.Effects.GainSunEffect)value, source);
                case 0x011C: // BravoNor.Engine.Effects.HealEffect
                    return Read((global::BravoNor.Engine.Effects.HealEffect)value, source);
                case 0x011D: // BravoNor.Engine.Effects.KeepSuperblockCardEffect
                    return Read((global::BravoNor.Engine.Effects.KeepSuperblockCardEffect)value, source);
                case 0x011E: // BravoNor.Engine.Effects.LaneCombatEndEffect
                    return Read((global::BravoNor.Engine.Effects.LaneCombatEndEffect)value, source);
                case 0x011F: // BravoNor.Engine.Effects.LaneCombatPreStartEffect
                    return Read((global::BravoNor.Engine.Effects.LaneCombatPreStartEffect)value, source);
                case 0x0120: // BravoNor.Engine.Effects.LaneCombatStartEffect
                    return Read((global::BravoNor.Engine.Effects.LaneCombatStartEffect)value, source);
                case 0x0121: // BravoNor.Engine.Effects.MarkInitialDrawEffect
                    return Read((global::BravoNor.Engine.Effects.MarkInitialDrawEffect)value, source);
                case 0x0122: // BravoNor.Engine.Effects.ModifySunCostEffect
                    return Read((global::BravoNor.Engine.Effects.ModifySunCostEffect)value, source);
                case 0x0123: // BravoNor.Engine.Effects.MoveCardToLanesEffect
                    return Read((global::BravoNor.Engine.Effects.MoveCardToLanesEffect)value, source);
                case 0x0124: // BravoNor.Engine.Effects.MoveToDiscardPileEffect
                    return Read((global::BravoNor.Engine.Effects.MoveToDiscardPileEffect)value, source);
                case 0x0125: // BravoNor.Engine.Effects.MulliganEffect
                    return Read((global::BravoNor.Engine.Effects.MulliganEffect)value, source);
                case 0x0126: // BravoNor.Engine.Effects.MulliganPhaseEndEffect
                    return Read((global::BravoNor.Engine.Effects.MulliganPhaseEndEffect)value, source);
                case 0x0127: // BravoNor.Engine.Effects.MulliganPhaseStartEffect
                    return Read((global::BravoNor.Engine.Effects.MulliganPhaseStartEffect)value, source);
                case 0x0128: // BravoNor.Engine.Effects.PhaseEffect<PlantMainPhaseStartRecord>
                    // Key 0x0128 (296), another closed PhaseEffect. The other closed forms sit at
                    // 0x012A (298, PlayerPhaseEndRecord), 0x012F (303,
                    // ZombieMainPhaseStartRecord), 0x013A (314, RevealPhaseEndRecord) and 0x0140
                    // (320, ZombieSurprisePhaseStartRecord). Their positions mix in with the
                    // non-generic effects rather than standing in one run.
                    return Read((global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlantMainPhaseStartRecord>)value, source);
                case 0x0129: // BravoNor.Engine.Effects.PlayCardEffect
                    return Read((global::BravoNor.Engine.Effects.PlayCardEffect)value, source);
                case 0x012A: // BravoNor.Engine.Effects.PhaseEffect<PlayerPhaseEndRecord>
                    return Read((global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlayerPhaseEndRecord>)value, source);
                case 0x012B: // BravoNor.Engine.Effects.GenericMessageEffect
                    return Read((global::BravoNor.Engine.Effects.GenericMessageEffect)value, source);
                case 0x012C: // BravoNor.Engine.Effects.SuperblockPhaseEndEffect
                    return Read((global::BravoNor.Engine.Effects.SuperblockPhaseEndEffect)value, source);
                case 0x012D: // BravoNor.Engine.Effects.SuperblockPhaseStartEffect
                    return Read((global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect)value, source);
                case 0x012E: // BravoNor.Engine.Effects.TriggeredAbilityEndEffect
                    return Read((global::BravoNor.Engine.Effects.TriggeredAbilityEndEffect)value, source);
                case 0x012F: // BravoNor.Engine.Effects.PhaseEffect<ZombieMainPhaseStartRecord>
                    return Read((global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieMainPhaseStartRecord>)value, source);
                case 0x0130: // BravoNor.Engine.Effects.PlaySuperblockCardEffect
                    return Read((global::BravoNor.Engine.Effects.PlaySuperblockCardEffect)value, source);
                case 0x0131: // BravoNor.Engine.Effects.RedirectAbilityStartEffect
                    return Read((global::BravoNor.Engine.Effects.RedirectAbilityStartEffect)value, source);
                case 0x0132: // BravoNor.Engine.Effects.RemoveGrantAbilityEffect
                    return Read((global::BravoNor.Engine.Effects.RemoveGrantAbilityEffect)value, source);
                case 0x0133: // BravoNor.Engine.Effects.RemoveModifySunCostEffect
                    return Read((global::BravoNor.Engine.Effects.RemoveModifySunCostEffect)value, source);
                case 0x0134: // BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect
                    return Read((global::BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect)value, source);
                case 0x0135: // BravoNor.Engine.Effects.ReturnToHandFromPlayEffect
                    return Read((global::BravoNor.Engine.Effects.ReturnToHandFromPlayEffect)value, source);
                case 0x0136: // BravoNor.Engine.Effects.ShuffleGravestonesEffect
                    return Read((global::BravoNor.Engine.Effects.ShuffleGravestonesEffect)value, source);
                case 0x0137: // BravoNor.Engine.Effects.RemoveBuffEffect
                    return Read((global::BravoNor.Engine.Effects.RemoveBuffEffect)value, source);
                case 0x0138: // BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect
                    return Read((global::BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect)value, source);
                case 0x0139: // BravoNor.Engine.Effects.RevealEffect
                    return Read((global::BravoNor.Engine.Effects.RevealEffect)value, source);
                case 0x013A: // BravoNor.Engine.Effects.PhaseEffect<RevealPhaseEndRecord>
                    return Read((global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.RevealPhaseEndRecord>)value, source);
                case 0x013B: // BravoNor.Engine.Effects.RevealPhaseStartEffect
                    return Read((global::BravoNor.Engine.Effects.RevealPhaseStartEffect)value, source);
                case 0x013C: // BravoNor.Engine.Effects.SelectTargetEffect
                    return Read((global::BravoNor.Engine.Effects.SelectTargetEffect)value, source);
                case 0x013D: // BravoNor.Engine.Effects.ShuffleCardPoolEffect
                    return Read((global::BravoNor.Engine.Effects.ShuffleCardPoolEffect)value, source);
                case 0x013E: // BravoNor.Engine.Effects.SlowEffect
                    return Read((global::BravoNor.Engine.Effects.SlowEffect)value, source);
                case 0x013F: // BravoNor.Engine.Effects.StartGameEffect
                    return Read((global::BravoNor.Engine.Effects.StartGameEffect)value, source);
                case 0x0140: // BravoNor.Engine.Effects.PhaseEffect<ZombieSurprisePhaseStartRecord>
                    return Read((global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieSurprisePhaseStartRecord>)value, source);
                case 0x0141: // BravoNor.Engine.Effects.TransformedCardEffect
                    return Read((global::BravoNor.Engine.Effects.TransformedCardEffect)value, source);
                case 0x0142: // BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect
                    return Read((global::BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect)value, source);
                case 0x0143: // BravoNor.Engine.Effects.TriggeredAbilityStartEffect
                    return Read((global::BravoNor.Engine.Effects.TriggeredAbilityStartEffect)value, source);
                case 0x0144: // BravoNor.Engine.Effects.TurnEndEffect
                    return Read((global::BravoNor.Engine.Effects.TurnEndEffect)value, source);
                case 0x0145: // BravoNor.Engine.Effects.TurnIntoGravestoneEffect
                    return Read((global::BravoNor.Engine.Effects.TurnIntoGravestoneEffect)value, source);
                case 0x0146: // BravoNor.Engine.Effects.TurnStartCompleteEffect
                    return Read((global::BravoNor.Engine.Effects.TurnStartCompleteEffect)value, source);
                case 0x0147: // BravoNor.Engine.Effects.TurnStartEffect
                    return Read((global::BravoNor.Engine.Effects.TurnStartEffect)value, source);
                case 0x0148: // BravoNor.Engine.Effects.UnslowEffect
                    return Read((global::BravoNor.Engine.Effects.UnslowEffect)value, source);
                case 0x0149: // BravoNor.Engine.Effects.FrenzyEffect
                    return Read((global::BravoNor.Engine.Effects.FrenzyEffect)value, source);
                case 0x014A: // BravoNor.Engine.Effects.StateCheckEffect
                    return Read((global::BravoNor.Engine.Effects.StateCheckEffect)value, source);
                case 0x014B: // BravoNor.Engine.Effects.SetStatEffect
                    return Read((global::BravoNor.Engine.Effects.SetStatEffect)value, source);
                case 0x014C: // BravoNor.Engine.Effects.RedirectedDamageEffect
                    return Read((global::BravoNor.Engine.Effects.RedirectedDamageEffect)value, source);
                case 0x014D: // BravoNor.Engine.Effects.ExtraAttackInLaneEffect
                    return Read((global::BravoNor.Engine.Effects.ExtraAttackInLaneEffect)value, source);
                case 0x014E: // BravoNor.Engine.Effects.ConcedeEffect
                    return Read((global::BravoNor.Engine.Effects.ConcedeEffect)value, source);
                case 0x014F: // BravoNor.Engine.Effects.LoseEffect
                    return Read((global::BravoNor.Engine.Effects.LoseEffect)value, source);
                case 0x0150: // BravoNor.Engine.Effects.SurprisePhaseStartEffect
                    return Read((global::BravoNor.Engine.Effects.SurprisePhaseStartEffect)value, source);
                case 0x0151: // BravoNor.Engine.Effects.RevealPhaseEndEffect
                    return Read((global::BravoNor.Engine.Effects.RevealPhaseEndEffect)value, source);
                case 0x0152: // BravoNor.Engine.Effects.ChooseTargetPhaseEndEffect
                    // Key 0x0152 (338) is ChooseTargetPhaseEndEffect, a non-generic type distinct
                    // from the closed PhaseEffect over ChooseTargetPhaseEndRecord at key 260. Keys
                    // 0x0151 through 0x0156 pair in the same way with the other closed PhaseEffect
                    // keys. Each reads only its own payload.
                    return Read((global::BravoNor.Engine.Effects.ChooseTargetPhaseEndEffect)value, source);
                case 0x0153: // BravoNor.Engine.Effects.ZombieMainPhaseStartEffect
                    return Read((global::BravoNor.Engine.Effects.ZombieMainPhaseStartEffect)value, source);
                case 0x0154: // BravoNor.Engine.Effects.PlayerPhaseEndEffect
                    return Read((global::BravoNor.Engine.Effects.PlayerPhaseEndEffect)value, source);
                case 0x0155: // BravoNor.Engine.Effects.PlantMainPhaseStartEffect
                    return Read((global::BravoNor.Engine.Effects.PlantMainPhaseStartEffect)value, source);
                case 0x0156: // BravoNor.Engine.Effects.ChooseTargetPhaseStartEffect
                    return Read((global::BravoNor.Engine.Effects.ChooseTargetPhaseStartEffect)value, source);
                // Keys 0x0157 through 0x015B (343 to 347) are core BravoNor.Engine types:
                // EffectQueue, EntityQuery, Component, EntityModel and Entity. From here on the
                // block order no longer follows one namespace at a time.
                case 0x0157: // BravoNor.Engine.EffectQueue
                    return Read((global::BravoNor.Engine.EffectQueue)value, source);
                case 0x0158: // BravoNor.Engine.EntityQuery
                    return Read((global::BravoNor.Engine.EntityQuery)value, source);
                case 0x0159: // BravoNor.Engine.Component
                    // Key 0x0159 (345) reads through the Component overload. If a type such as
                    // Attack derives from Component, an Attack passed with key 345 still reaches
                    // the Component overload, while key 0x0041 (65) reaches the Attack one. The
                    // key, not the instance, picks the reader.
                    return Read((global::BravoNor.Engine.Component)value, source);
                case 0x015A: // BravoNor.Engine.EntityModel
                    return Read((global::BravoNor.Engine.EntityModel)value, source);
                case 0x015B: // BravoNor.Engine.Entity
                    return Read((global::BravoNor.Engine.Entity)value, source);
                case 0x015C: // BravoNor.Engine.Components.Data.ModifiableCounterGroup
                    // Key 0x015C (348) starts the Components.Data types; IntModifier,
                    // ModifiableInt and CardPoolEntry follow at 351 to 353. Between them are a
                    // helper call at 349 and PlayerIdData from Components at 350, so the numbering
                    // ignores namespace here.
                    return Read((global::BravoNor.Engine.Components.Data.ModifiableCounterGroup)value, source);
                // Key 0x015D (349) has no type comment and calls a helper whose name carries the
                // decimal key. value goes to it uncast, so no type check happens on this line; the
                // helper's result is returned as is.
                case 0x015D:
                    return _349(value, source);
                // Key 0x015E (350). PlayerIdData lives in Components, not Components.Data, yet
                // sits inside the Components.Data run. Its cast uses its own full name, so the
                // placement has no effect on which overload runs.
                case 0x015E: // BravoNor.Engine.Components.PlayerIdData
                    return Read((global::BravoNor.Engine.Components.PlayerIdData)value, source);
                case 0x015F: // BravoNor.Engine.Components.Data.IntModifier
                    return Read((global::BravoNor.Engine.Components.Data.IntModifier)value, source);
                case 0x0160: // BravoNor.Engine.Components.Data.ModifiableInt
                    return Read((global::BravoNor.Engine.Components.Data.ModifiableInt)value, source);
                case 0x0161: // BravoNor.Engine.Components.Data.CardPoolEntry
                    return Read((global::BravoNor.Engine.Components.Data.CardPoolEntry)value, source);
                case 0x0162: // BravoNor.Engine.Components.SuperBlockTable
                    // SuperBlockTable (0x0162, 354) and SuperBlockTableEntry (0x0163, 355) have
                    // keys apart from SuperBlockHistory (0x006E, 110) and SuperBlockCard (0x00B8,
                    // 184). As with every case, a table and its entry type are read through two
                    // different overloads.
                    return Read((global::BravoNor.Engine.Components.SuperBlockTable)value, source);
                case 0x0163: // BravoNor.Engine.Components.SuperBlockTableEntry
                    return Read((global::BravoNor.Engine.Components.SuperBlockTableEntry)value, source);
                // Keys 0x0164 through 0x017A (356 to 378) are mostly BravoNor.Engine.Data types,
                // from NodeWinLossRecord to ProductSummary. Utilities types appear inside this run
                // at 0x0168 and 0x0169, and the run later resumes at 0x0180 and 0x0181.
                case 0x0164: // BravoNor.Engine.Data.NodeWinLossRecord
                    return Read((global::BravoNor.Engine.Data.NodeWinLossRecord)value, source);
                case 0x0165: // BravoNor.Engine.Data.ProgressionNodeRecord
                    return Read((global::BravoNor.Engine.Data.ProgressionNodeRecord)value, source);
                case 0x0166: // BravoNor.Engine.Data.ProgressionData
                    return Read((global::BravoNor.Engine.Data.ProgressionData)value, source);
                case 0x0167: // BravoNor.Engine.Data.SpkiHashCache
                    return Read((global::BravoNor.Engine.Data.SpkiHashCache)value, source);
                case 0x0168: // BravoNor.Engine.Utilities.FunnelPersistence
                    return Read((global::BravoNor.Engine.Utilities.FunnelPersistence)value, source);
                case 0x0169: // BravoNor.Engine.Utilities.UIBehaviorProgressPersistence
                    return Read((global::BravoNor.Engine.Utilities.UIBehaviorProgressPersistence)value, source);
                case 0x016A: // BravoNor.Engine.Data.BoosterPackContents
                    return Read((global::BravoNor.Engine.Data.BoosterPackContents)value, source);
                case 0x016B: // BravoNor.Engine.Data.UnopenedBoosterPack
                    return Read((global::BravoNor.Engine.Data.UnopenedBoosterPack)value, source);
                case 0x016C: // BravoNor.Engine.Data.EventProgress
                    return Read((global::BravoNor.Engine.Data.EventProgress)value, source);
                case 0x016D: // BravoNor.Engine.Data.PlayerInventory
                    return Read((global::BravoNor.Engine.Data.PlayerInventory)value, source);
                case 0x016E: // BravoNor.Engine.Data.User
                    // Key 0x016E (366). Each case in this run routes to a single overload, and any
                    // nested data is left to the chosen reader.
                    return Read((global::BravoNor.Engine.Data.User)value, source);
                case 0x016F: // BravoNor.Engine.Data.LocalData
                    return Read((global::BravoNor.Engine.Data.LocalData)value, source);
                case 0x0170: // BravoNor.Engine.Data.CustomDeckList
                    return Read((global::BravoNor.Engine.Data.CustomDeckList)value, source);
                case 0x0171: // BravoNor.Engine.Data.CustomDeckListCollection
                    return Read((global::BravoNor.Engine.Data.CustomDeckListCollection)value, source);
                case 0x0172: // BravoNor.Engine.Data.PlayerDeck
                    return Read((global::BravoNor.Engine.Data.PlayerDeck)value, source);
                case 0x0173: // BravoNor.Engine.Data.PlayerDeckCollection
                    return Read((global::BravoNor.Engine.Data.PlayerDeckCollection)value, source);
                case 0x0174: // BravoNor.Engine.Data.QuestEventProgression
                    return Read((global::BravoNor.Engine.Data.QuestEventProgression)value, source);
                case 0x0175: // BravoNor.Engine.Data.ClientQuestData
                    return Read((global::BravoNor.Engine.Data.ClientQuestData)value, source);
                case 0x0176: // BravoNor.Engine.Data.QuestReward
                    return Read((global::BravoNor.Engine.Data.QuestReward)value, source);
                case 0x0177: // BravoNor.Engine.Data.QuestProgression
                    return Read((global::BravoNor.Engine.Data.QuestProgression)value, source);
                case 0x0178: // BravoNor.Engine.Data.QuestProgress
                    return Read((global::BravoNor.Engine.Data.QuestProgress)value, source);
                case 0x0179: // BravoNor.Engine.Data.PurchaseHistorySummary
                    return Read((global::BravoNor.Engine.Data.PurchaseHistorySummary)value, source);
                case 0x017A: // BravoNor.Engine.Data.ProductSummary
                    return Read((global::BravoNor.Engine.Data.ProductSummary)value, source);
                // Keys 0x017B through 0x018F (379 to 399) mix Dtos types with engine and Utilities
                // types. The engine types are the IdentityReconciliation and Friend ones at 380 to
                // 383. PlayerParameters from Utilities sits at 0x018A (394) between RngSeedData
                // and JoinRequestDto.
                case 0x017B: // BravoNor.Engine.Dtos.PvpData
                    return Read((global::BravoNor.Engine.Dtos.PvpData)value, source);
                case 0x017C: // BravoNor.Engine.IdentityReconciliationSelections
                    return Read((global::BravoNor.Engine.IdentityReconciliationSelections)value, source);
                case 0x017D: // BravoNor.Engine.IdentityReconciliationHistory
                    return Read((global::BravoNor.Engine.IdentityReconciliationHistory)value, source);
                case 0x017E: // BravoNor.Engine.FriendInformation
                    return Read((global::BravoNor.Engine.FriendInformation)value, source);
                case 0x017F: // BravoNor.Engine.FriendsInformationCache
                    return Read((global::BravoNor.Engine.FriendsInformationCache)value, source);
                case 0x0180: // BravoNor.Engine.Data.NewCardData
                    return Read((global::BravoNor.Engine.Data.NewCardData)value, source);
                case 0x0181: // BravoNor.Engine.Data.NewCardTracker
                    return Read((global::BravoNor.Engine.Data.NewCardTracker)value, source);
                case 0x0182: // BravoNor.Engine.Dtos.Play
                    return Read((global::BravoNor.Engine.Dtos.Play)value, source);
                case 0x0183: // BravoNor.Engine.Dtos.GameCommandDto
                    // GameCommandDto (0x0183, 387), CommandFailureResponseDto (388) and
                    // CommandSuccessResponseDto (389) are consecutive keys. A reply of either kind
                    // must be read with its own key; passing 388 for a success payload would run
                    // the failure overload on it.
                    return Read((global::BravoNor.Engine.Dtos.GameCommandDto)value, source);
                case 0x0184: // BravoNor.Engine.Dtos.CommandFailureResponseDto
                    return Read((global::BravoNor.Engine.Dtos.CommandFailureResponseDto)value, source);
                case 0x0185: // BravoNor.Engine.Dtos.CommandSuccessResponseDto
                    return Read((global::BravoNor.Engine.Dtos.CommandSuccessResponseDto)value, source);
                case 0x0186: // BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto
                    return Read((global::BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto)value, source);
                case 0x0187: // BravoNor.Engine.Dtos.ClientPvpResponseDto
                    return Read((global::BravoNor.Engine.Dtos.ClientPvpResponseDto)value, source);
                case 0x0188: // BravoNor.Engine.Dtos.PvpConfig
                    return Read((global::BravoNor.Engine.Dtos.PvpConfig)value, source);
                case 0x0189: // BravoNor.Engine.Dtos.RngSeedData
                    return Read((global::BravoNor.Engine.Dtos.RngSeedData)value, source);
                case 0x018A: // BravoNor.Engine.Utilities.PlayerParameters
                    return Read((global::BravoNor.Engine.Utilities.PlayerParameters)value, source);
                case 0x018B: // BravoNor.Engine.Dtos.JoinRequestDto
                    return Read((global::BravoNor.Engine.Dtos.JoinRequestDto)value, source);
                case 0x018C: // BravoNor.Engine.Dtos.JoinResponseDto
                    return Read((global::BravoNor.Engine.Dtos.JoinResponseDto)value, source);
                case 0x018D: // BravoNor.Engine.Dtos.PlayerSelectionData
                    return Read((global::BravoNor.Engine.Dtos.PlayerSelectionData)value, source);
                case 0x018E: // BravoNor.Engine.Dtos.PvpEnvelopeMessage
                    // Key 0x018E (398). PvpEnvelopeMessage has its own key like every other Dtos
                    // type. Whatever the envelope holds is read by its overload, not by a second
                    // pass through this switch from here.
                    return Read((global::BravoNor.Engine.Dtos.PvpEnvelopeMessage)value, source);
                case 0x018F: // BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto
                    return Read((global::BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto)value, source);
                // Key 0x0190 (400) is the second lone helper call, named for its decimal key like
                // the one at 349. As there, value is passed uncast.
                case 0x0190:
                    return _400(value, source);
                // Key 0x0191 (401) reads Effect. The specific effect types at 246 to 342 have
                // their own keys, so an effect passed with 401 goes to the Effect overload even
                // when its runtime type is more specific.
                case 0x0191: // BravoNor.Engine.Effect
                    return Read((global::BravoNor.Engine.Effect)value, source);
                case 0x0192: // BravoNor.Engine.EffectContext
                    return Read((global::BravoNor.Engine.EffectContext)value, source);
                case 0x0193: // BravoNor.Engine.EffectCollection
                    // EffectCollection (0x0193, 403), SuperBlockEffectCollection (404) and
                    // TriggeredEffectCollection (405) are three keys in a row. Each cast checks
                    // that value fits its own collection type before that overload runs.
                    return Read((global::BravoNor.Engine.EffectCollection)value, source);
                case 0x0194: // BravoNor.Engine.SuperBlockEffectCollection
                    return Read((global::BravoNor.Engine.SuperBlockEffectCollection)value, source);
                case 0x0195: // BravoNor.Engine.TriggeredEffectCollection
                    return Read((global::BravoNor.Engine.TriggeredEffectCollection)value, source);
                case 0x0196: // BravoNor.Engine.TriggerData
                    // Key 0x0196 (406), TriggerData, is the last case that casts to a named type.
                    // Every key after it calls a numbered helper.
                    return Read((global::BravoNor.Engine.TriggerData)value, source);
                // Keys 0x0197 through 0x01C7 (407 to 455) each call a helper whose name is the
                // decimal form of its key: 0x0197 is 407 and calls _407. That gives 49 helper
                // cases, each passing value and source uncast and returning the helper's result.
                case 0x0197:
                    return _407(value, source);
                case 0x0198:
                    return _408(value, source);
                case 0x0199:
                    return _409(value, source);
                case 0x019A:
                    return _410(value, source);
                case 0x019B:
                    return _411(value, source);
                case 0x019C:
                    return _412(value, source);
                case 0x019D:
                    return _413(value, source);
                case 0x019E:
                    return _414(value, source);
                case 0x019F:
                    return _415(value, source);
                case 0x01A0:
                    // 0x01A0 is 416 (1 × 256 + 10 × 16 + 0), so this case calls _416. The same sum
                    // checks any label in this run against its helper name.
                    return _416(value, source);
                case 0x01A1:
                    return _417(value, source);
                case 0x01A2:
                    return _418(value, source);
                case 0x01A3:
                    return _419(value, source);
                case 0x01A4:
                    return _420(value, source);
                case 0x01A5:
                    return _421(value, source);
                case 0x01A6:
                    return _422(value, source);
                case 0x01A7:
                    return _423(value, source);
                case 0x01A8:
                    return _424(value, source);
                case 0x01A9:
                    return _425(value, source);
                case 0x01AA:
                    return _426(value, source);
                case 0x01AB:
                    return _427(value, source);
                case 0x01AC:
                    return _428(value, source);
                case 0x01AD:
                    return _429(value, source);
                case 0x01AE:
                    return _430(value, source);
                case 0x01AF:
                    return _431(value, source);
                case 0x01B0:
                    // 0x01B0 is 432 (256 + 11 × 16), matching _432. A label and helper name that
                    // disagree would still compile, so this arithmetic is the check when editing.
                    return _432(value, source);
                case 0x01B1:
                    return _433(value, source);
                case 0x01B2:
                    return _434(value, source);
                case 0x01B3:
                    return _435(value, source);
                case 0x01B4:
                    return _436(value, source);
                case 0x01B5:
                    return _437(value, source);
                case 0x01B6:
                    return _438(value, source);
                case 0x01B7:
                    return _439(value, source);
                case 0x01B8:
                    return _440(value, source);
                case 0x01B9:
                    return _441(value, source);
                case 0x01BA:
                    return _442(value, source);
                case 0x01BB:
                    return _443(value, source);
                case 0x01BC:
                    return _444(value, source);
                case 0x01BD:
                    return _445(value, source);
                case 0x01BE:
                    return _446(value, source);
                case 0x01BF:
                    return _447(value, source);
                case 0x01C0:
                    // 0x01C0 is 448 (256 + 12 × 16), matching _448. From here the run has eight
                    // more cases, through 455.
                    return _448(value, source);
                case 0x01C1:
                    return _449(value, source);
                case 0x01C2:
                    return _450(value, source);
                case 0x01C3:
                    return _451(value, source);
                case 0x01C4:
                    return _452(value, source);
                case 0x01C5:
                    return _453(value, source);
                case 0x01C6:
                    return _454(value, source);
                // Key 0x01C7 (455) is the highest key with a case. A type given key 456 needs a
                // new case after this one; without it, the key reaches the default label and
                // returns null, with no exception and nothing read.
                case 0x01C7:
                    // Calls _455 and returns its result, the last branch before the default. Key
                    // 455 is 0x01C7, matching the helper's number as in the rest of this run.
                    return _455(value, source);
            }
        }
    }
