/*
 * Serializes an EntityQuery into a protobuf-net stream by finding its concrete subtype and writing
 * it as one length-delimited field whose number identifies that subtype. The private static Write
 * tests the object against each known query class in a fixed order using `as`. On the first match
 * it writes a field header, opens a sub-item, passes the typed object to the Write overload for
 * that class, closes the sub-item and returns. Field numbers run from 1 to 59, with 23 and 27
 * absent. An object whose exact type is EntityQuery produces no output, and any other unlisted
 * type ends in TypeModel.ThrowUnexpectedSubtype.
 */
using System;
        using ProtoBuf;
        using ProtoBuf.Meta;

public sealed partial class BitSmasher : TypeModel
{
    /// <summary>
    /// Expects a non-null EntityQuery and a ProtoWriter positioned inside the enclosing message,
    /// and adds at most one field to that message. If obj is null, every `as` test below yields
    /// null and the final obj.GetType() raises a NullReferenceException, so nothing is written. The
    /// branches are tried top to bottom and the first hit returns. A class that derives from
    /// another listed class must therefore be tested above its base, or it will be serialized under
    /// the base's field number.
    /// </summary>
    private static void Write(BravoNor.Engine.EntityQuery obj, ProtoBuf.ProtoWriter dest)
        {
            // When obj is neither a CompositeQuery nor derived from one, `as` yields null instead
            // of throwing, so each branch serves as both the type test and the cast. The same
            // pattern repeats for every subtype below.
            BravoNor.Engine.Queries.CompositeQuery var_as_CompositeQuery = obj as BravoNor.Engine.Queries.CompositeQuery;
            if (var_as_CompositeQuery != null)
            {
                // Field 1 with WireType.String (protobuf wire type 2, length-delimited) gives the
                // key (1 << 3) | 2 = 10, written as the single byte 0x0A. The field number is the
                // only thing in the output that says which subtype follows, so it has to stay
                // stable for bytes already produced.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // The first argument is the object the writer would track for recursion, and null
                // skips that tracking for this sub-item. The returned token marks where the nested
                // payload begins and must be handed back to EndSubItem in the same branch.
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                // Overload resolution picks the Write overload whose parameter type is
                // CompositeQuery, because var_as_CompositeQuery has that static type. Whatever
                // that overload writes lands inside the sub-item opened just above.
                Write(var_as_CompositeQuery, dest);
                // Closing the sub-item completes the length prefix that a length-delimited field
                // requires. Leaving it open, or passing another branch's token, would leave the
                // nested payload without a finished length.
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                // This return keeps the output to one field. Without it, control would fall
                // through to the later tests and finally to the exact-type check, which throws for
                // a CompositeQuery because its type is not exactly EntityQuery.
                return;
            }
            BravoNor.Engine.Queries.OnTerrainQuery var_as_OnTerrainQuery = obj as BravoNor.Engine.Queries.OnTerrainQuery;
            if (var_as_OnTerrainQuery != null)
            {
                // Field 2 encodes its key as (2 << 3) | 2 = 18, byte 0x12. Every branch uses
                // WireType.String, so only the field number differs between the keys.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                // Each branch declares its own token inside its own block, so reusing the name in
                // every branch never clashes.
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_OnTerrainQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.NotQuery var_as_NotQuery = obj as BravoNor.Engine.Queries.NotQuery;
            if (var_as_NotQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_NotQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.EffectSourceQuery var_as_EffectSourceQuery = obj as BravoNor.Engine.Queries.EffectSourceQuery;
            if (var_as_EffectSourceQuery != null)
            {
                // Field 4 gives the key (4 << 3) | 2 = 34, byte 0x22.
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_EffectSourceQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.EffectEntityOwnerWillTriggerEffectsQuery var_as_EffectEntityOwnerWillTriggerEffectsQuery = obj as BravoNor.Engine.Queries.EffectEntityOwnerWillTriggerEffectsQuery;
            if (var_as_EffectEntityOwnerWillTriggerEffectsQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_EffectEntityOwnerWillTriggerEffectsQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.LaneWithoutFighterForPlayerQuery var_as_LaneWithoutFighterForPlayerQuery = obj as BravoNor.Engine.Queries.LaneWithoutFighterForPlayerQuery;
            if (var_as_LaneWithoutFighterForPlayerQuery != null)
            {
                // WriteFieldHeader has to run before StartSubItem because the key precedes the
                // length prefix on the wire. Swapping the two calls would place the length ahead
                // of the key.
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_LaneWithoutFighterForPlayerQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.OpponentQuery var_as_OpponentQuery = obj as BravoNor.Engine.Queries.OpponentQuery;
            if (var_as_OpponentQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_OpponentQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.SelfQuery var_as_SelfQuery = obj as BravoNor.Engine.Queries.SelfQuery;
            if (var_as_SelfQuery != null)
            {
                // SelfQuery's key is (8 << 3) | 2 = 66, byte 0x42.
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_SelfQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.EffectEntityOwnerIsAliveQuery var_as_EffectEntityOwnerIsAliveQuery = obj as BravoNor.Engine.Queries.EffectEntityOwnerIsAliveQuery;
            if (var_as_EffectEntityOwnerIsAliveQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_EffectEntityOwnerIsAliveQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.HasComponentQuery var_as_HasComponentQuery = obj as BravoNor.Engine.Queries.HasComponentQuery;
            if (var_as_HasComponentQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
                // The overload's work is not wrapped in try/finally. An exception thrown inside it
                // leaves this method with the sub-item still open and skips the EndSubItem call
                // below.
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_HasComponentQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.InLaneQuery var_as_InLaneQuery = obj as BravoNor.Engine.Queries.InLaneQuery;
            if (var_as_InLaneQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_InLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.NullQuery var_as_NullQuery = obj as BravoNor.Engine.Queries.NullQuery;
            // This test compares the reference with null. A NullQuery instance is an ordinary
            // non-null object and is written like any other subtype, under field 12.
            if (var_as_NullQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_NullQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.TargetQuery var_as_TargetQuery = obj as BravoNor.Engine.Queries.TargetQuery;
            if (var_as_TargetQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_TargetQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.ZeroHealthQuery var_as_ZeroHealthQuery = obj as BravoNor.Engine.Queries.ZeroHealthQuery;
            if (var_as_ZeroHealthQuery != null)
            {
                // Field 14 gives the key (14 << 3) | 2 = 114, byte 0x72.
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_ZeroHealthQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.LaneOfIndexQuery var_as_LaneOfIndexQuery = obj as BravoNor.Engine.Queries.LaneOfIndexQuery;
            if (var_as_LaneOfIndexQuery != null)
            {
                // Field 15 is the largest number whose key fits in one byte: (15 << 3) | 2 = 122,
                // byte 0x7A.
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_LaneOfIndexQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.LacksComponentQuery var_as_LacksComponentQuery = obj as BravoNor.Engine.Queries.LacksComponentQuery;
            if (var_as_LacksComponentQuery != null)
            {
                // From field 16 on, the key needs two varint bytes. (16 << 3) | 2 = 130 is written
                // as 0x82 0x01, so each subtype from here down costs one more byte than those
                // above.
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_LacksComponentQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.WillTriggerEffectsQuery var_as_WillTriggerEffectsQuery = obj as BravoNor.Engine.Queries.WillTriggerEffectsQuery;
            if (var_as_WillTriggerEffectsQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_WillTriggerEffectsQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.FighterQuery var_as_FighterQuery = obj as BravoNor.Engine.Queries.FighterQuery;
            if (var_as_FighterQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_FighterQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.IsTargetableInFieldOfPlayQuery var_as_IsTargetableInFieldOfPlayQuery = obj as BravoNor.Engine.Queries.IsTargetableInFieldOfPlayQuery;
            if (var_as_IsTargetableInFieldOfPlayQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_IsTargetableInFieldOfPlayQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.OpenLaneQuery var_as_OpenLaneQuery = obj as BravoNor.Engine.Queries.OpenLaneQuery;
            if (var_as_OpenLaneQuery != null)
            {
                // Field 20 gives the key (20 << 3) | 2 = 162, written as 0xA2 0x01: the low seven
                // bits 34 with the continuation bit set, then 1.
                ProtoBuf.ProtoWriter.WriteFieldHeader(20, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_OpenLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.SubtypeQuery var_as_SubtypeQuery = obj as BravoNor.Engine.Queries.SubtypeQuery;
            if (var_as_SubtypeQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(21, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_SubtypeQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.CustomTagQuery var_as_CustomTagQuery = obj as BravoNor.Engine.Queries.CustomTagQuery;
            if (var_as_CustomTagQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_CustomTagQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.SameLaneQuery var_as_SameLaneQuery = obj as BravoNor.Engine.Queries.SameLaneQuery;
            if (var_as_SameLaneQuery != null)
            {
                // No branch writes field 23: CustomTagQuery uses 22 and SameLaneQuery uses 24. A
                // number chosen for a new subtype must not collide with any number used here,
                // since the number alone tells the subtypes apart.
                ProtoBuf.ProtoWriter.WriteFieldHeader(24, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_SameLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.InSameLaneQuery var_as_InSameLaneQuery = obj as BravoNor.Engine.Queries.InSameLaneQuery;
            if (var_as_InSameLaneQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(25, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_InSameLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.SameLaneAsTargetQuery var_as_SameLaneAsTargetQuery = obj as BravoNor.Engine.Queries.SameLaneAsTargetQuery;
            if (var_as_SameLaneAsTargetQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(26, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_SameLaneAsTargetQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.InAdjacentLaneQuery var_as_InAdjacentLaneQuery = obj as BravoNor.Engine.Queries.InAdjacentLaneQuery;
            if (var_as_InAdjacentLaneQuery != null)
            {
                // Field 27 is also unused. The numbers jump from 26 for SameLaneAsTargetQuery to
                // 28 here.
                ProtoBuf.ProtoWriter.WriteFieldHeader(28, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_InAdjacentLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.InFrontSameLaneQuery var_as_InFrontSameLaneQuery = obj as BravoNor.Engine.Queries.InFrontSameLaneQuery;
            if (var_as_InFrontSameLaneQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(29, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_InFrontSameLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            // The order of these `as` tests matters only for classes related by inheritance.
            // Unrelated classes give the same bytes in any order, but moving a base above a
            // derived class changes which field number a derived instance is written under.
            BravoNor.Engine.Queries.BehindSameLaneQuery var_as_BehindSameLaneQuery = obj as BravoNor.Engine.Queries.BehindSameLaneQuery;
            if (var_as_BehindSameLaneQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(30, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_BehindSameLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.InUnopposedLaneQuery var_as_InUnopposedLaneQuery = obj as BravoNor.Engine.Queries.InUnopposedLaneQuery;
            if (var_as_InUnopposedLaneQuery != null)
            {
                // Field 31 gives the key (31 << 3) | 2 = 250, written as 0xFA 0x01.
                ProtoBuf.ProtoWriter.WriteFieldHeader(31, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_InUnopposedLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.SourceQuery var_as_SourceQuery = obj as BravoNor.Engine.Queries.SourceQuery;
            if (var_as_SourceQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(32, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_SourceQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.AttackComparisonQuery var_as_AttackComparisonQuery = obj as BravoNor.Engine.Queries.AttackComparisonQuery;
            if (var_as_AttackComparisonQuery != null)
            {
                // Field 33 gives the key (33 << 3) | 2 = 266, written as 0x8A 0x02.
                ProtoBuf.ProtoWriter.WriteFieldHeader(33, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_AttackComparisonQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.HealthComparisonQuery var_as_HealthComparisonQuery = obj as BravoNor.Engine.Queries.HealthComparisonQuery;
            if (var_as_HealthComparisonQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(34, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_HealthComparisonQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.SunCounterComparisonQuery var_as_SunCounterComparisonQuery = obj as BravoNor.Engine.Queries.SunCounterComparisonQuery;
            if (var_as_SunCounterComparisonQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(35, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_SunCounterComparisonQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.IsAliveQuery var_as_IsAliveQuery = obj as BravoNor.Engine.Queries.IsAliveQuery;
            if (var_as_IsAliveQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(36, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_IsAliveQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.InHandQuery var_as_InHandQuery = obj as BravoNor.Engine.Queries.InHandQuery;
            if (var_as_InHandQuery != null)
            {
                // Field 37 gives the key (37 << 3) | 2 = 298, written as 0xAA 0x02.
                ProtoBuf.ProtoWriter.WriteFieldHeader(37, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_InHandQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.AdjacentLaneQuery var_as_AdjacentLaneQuery = obj as BravoNor.Engine.Queries.AdjacentLaneQuery;
            if (var_as_AdjacentLaneQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(38, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_AdjacentLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.TrickQuery var_as_TrickQuery = obj as BravoNor.Engine.Queries.TrickQuery;
            if (var_as_TrickQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(39, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_TrickQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.InLaneSameAsLaneQuery var_as_InLaneSameAsLaneQuery = obj as BravoNor.Engine.Queries.InLaneSameAsLaneQuery;
            if (var_as_InLaneSameAsLaneQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(40, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_InLaneSameAsLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.InLaneAdjacentToLaneQuery var_as_InLaneAdjacentToLaneQuery = obj as BravoNor.Engine.Queries.InLaneAdjacentToLaneQuery;
            if (var_as_InLaneAdjacentToLaneQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(41, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_InLaneAdjacentToLaneQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.DamageTakenComparisonQuery var_as_DamageTakenComparisonQuery = obj as BravoNor.Engine.Queries.DamageTakenComparisonQuery;
            if (var_as_DamageTakenComparisonQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(42, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_DamageTakenComparisonQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.PlayerWithEmptyDeckQuery var_as_PlayerWithEmptyDeckQuery = obj as BravoNor.Engine.Queries.PlayerWithEmptyDeckQuery;
            if (var_as_PlayerWithEmptyDeckQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(43, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_PlayerWithEmptyDeckQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.IsActiveQuery var_as_IsActiveQuery = obj as BravoNor.Engine.Queries.IsActiveQuery;
            if (var_as_IsActiveQuery != null)
            {
                // The bytes for one query are the key, then the length varint, then the overload's
                // payload. For a five-byte payload under field 44 this is 0xE2 0x02, then 0x05,
                // then those five bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(44, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_IsActiveQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.WillTriggerOnDeathEffectsQuery var_as_WillTriggerOnDeathEffectsQuery = obj as BravoNor.Engine.Queries.WillTriggerOnDeathEffectsQuery;
            if (var_as_WillTriggerOnDeathEffectsQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(45, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_WillTriggerOnDeathEffectsQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.ModifiedAttackQuery var_as_ModifiedAttackQuery = obj as BravoNor.Engine.Queries.ModifiedAttackQuery;
            if (var_as_ModifiedAttackQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(46, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_ModifiedAttackQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.ModifiedHealthQuery var_as_ModifiedHealthQuery = obj as BravoNor.Engine.Queries.ModifiedHealthQuery;
            if (var_as_ModifiedHealthQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(47, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_ModifiedHealthQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.CardGuidQuery var_as_CardGuidQuery = obj as BravoNor.Engine.Queries.CardGuidQuery;
            if (var_as_CardGuidQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(48, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_CardGuidQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.HasNamedAbilityQuery var_as_HasNamedAbilityQuery = obj as BravoNor.Engine.Queries.HasNamedAbilityQuery;
            if (var_as_HasNamedAbilityQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(49, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_HasNamedAbilityQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.CardsInHandQuery var_as_CardsInHandQuery = obj as BravoNor.Engine.Queries.CardsInHandQuery;
            if (var_as_CardsInHandQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(50, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_CardsInHandQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.LaneWithTeamupQuery var_as_LaneWithTeamupQuery = obj as BravoNor.Engine.Queries.LaneWithTeamupQuery;
            if (var_as_LaneWithTeamupQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(51, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_LaneWithTeamupQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.SunCostComparisonQuery var_as_SunCostComparisonQuery = obj as BravoNor.Engine.Queries.SunCostComparisonQuery;
            if (var_as_SunCostComparisonQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(52, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_SunCostComparisonQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.KilledByQuery var_as_KilledByQuery = obj as BravoNor.Engine.Queries.KilledByQuery;
            if (var_as_KilledByQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(53, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_KilledByQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.TargetableInPlayFighterQuery var_as_TargetableInPlayFighterQuery = obj as BravoNor.Engine.Queries.TargetableInPlayFighterQuery;
            if (var_as_TargetableInPlayFighterQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(54, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_TargetableInPlayFighterQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.SubsetQuery var_as_SubsetQuery = obj as BravoNor.Engine.Queries.SubsetQuery;
            if (var_as_SubsetQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(55, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_SubsetQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.AlwaysMatchesQuery var_as_AlwaysMatchesQuery = obj as BravoNor.Engine.Queries.AlwaysMatchesQuery;
            if (var_as_AlwaysMatchesQuery != null)
            {
                // If the overload for a subtype writes nothing, the sub-item is still emitted with
                // length 0, and the field header alone records which subtype was present.
                ProtoBuf.ProtoWriter.WriteFieldHeader(56, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_AlwaysMatchesQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            // If SunCostPlusNComparisonQuery derived from SunCostComparisonQuery, the test at
            // field 52 above would catch it first and this branch would never run. Field 57 is
            // only produced for instances that fail every earlier test.
            BravoNor.Engine.Queries.SunCostPlusNComparisonQuery var_as_SunCostPlusNComparisonQuery = obj as BravoNor.Engine.Queries.SunCostPlusNComparisonQuery;
            if (var_as_SunCostPlusNComparisonQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(57, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_SunCostPlusNComparisonQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.TurnCountQuery var_as_TurnCountQuery = obj as BravoNor.Engine.Queries.TurnCountQuery;
            if (var_as_TurnCountQuery != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(58, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_TurnCountQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            BravoNor.Engine.Queries.DrawnCardQuery var_as_DrawnCardQuery = obj as BravoNor.Engine.Queries.DrawnCardQuery;
            if (var_as_DrawnCardQuery != null)
            {
                // Field 59 is the highest number used. Its key is (59 << 3) | 2 = 474, written as
                // 0xDA 0x03.
                ProtoBuf.ProtoWriter.WriteFieldHeader(59, WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(var_as_DrawnCardQuery, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            // Reached only when no branch matched. An object whose runtime type is exactly
            // EntityQuery skips the throw and leaves having written nothing, so the enclosing
            // message gets no subtype field for it. A class deriving from a listed subtype never
            // gets here, because its base's `as` test has already matched.
            if(obj.GetType() != typeof(BravoNor.Engine.EntityQuery))
            {
                // Any other EntityQuery subclass, neither listed above nor derived from a listed
                // class, ends here with an exception naming the expected base and the actual type.
                // Supporting a new subtype therefore takes a new branch with an unused field
                // number placed above this check.
                TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.EntityQuery), obj.GetType());
            }
        }
}
