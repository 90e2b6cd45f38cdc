/*
 * Converts game query objects to and from the protocol buffers wire format by hand, as static
 * Write and Read pairs on a protobuf-net TypeModel. Each Write first rejects any runtime subtype,
 * then emits the query's data as varints under fixed field numbers. Query types with no data write
 * nothing, so they produce an empty message. Each Read loops over field headers until the reader
 * returns 0, creates its target lazily, registers it with ProtoReader.NoteObject and skips fields
 * it does not know. Comparison operators and lane directions travel as the integers 0, 1 and 2,
 * mapped by explicit switches in both directions, so a Write and its Read must always be changed
 * together.
 */
using BravoNor.Engine.Queries;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
public sealed partial class BitSmasher : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Rebuilds a SunCounterComparisonQuery from field 1 (the comparison operator) and field 2
    /// (SunCounterValue). When a non-null obj is passed in, the decoded fields are merged onto that
    /// instance instead of a new one, and properties absent from the stream keep their current
    /// values.
    /// </summary>
    private static SunCounterComparisonQuery Read(SunCounterComparisonQuery obj, ProtoReader reader) {
        // ReadFieldHeader returns the field number of the next field, or 0 at the end of this
        // message, which is what ends the loop.
        int field;
        // Declared with default so the compiler sees it assigned on every path through the switch
        // below, including the enum error branch.
        StatComparisonOperator statComparisonOperator = default;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    {
                        // The instance is created only when the first field arrives, and
                        // NoteObject registers it with the reader for reference tracking. The
                        // guard repeats in every case because any field may come first.
                        if (obj == null) {
                            obj = new SunCounterComparisonQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // The operator arrives as a plain varint and is translated by the table
                        // below. For example, a wire value of 1 becomes GreaterOrEqual.
                        int value = reader.ReadInt32();
                        switch (value) {
                            case 0:
                                statComparisonOperator = StatComparisonOperator.Equal;
                                break;
                            case 1:
                                statComparisonOperator = StatComparisonOperator.GreaterOrEqual;
                                break;
                            case 2:
                                statComparisonOperator = StatComparisonOperator.LessOrEqual;
                                break;
                            // Any number outside 0 to 2, such as 3, goes to the reader's enum
                            // error path rather than being cast into the enum.
                            default:
                                reader.ThrowEnumException(typeof(StatComparisonOperator), value);
                                break;
                        }
                        // If field 1 appears more than once, each occurrence overwrites the
                        // previous one, so the last one in the stream wins.
                        obj.ComparisonOperator = statComparisonOperator;
                        break;
                    }
                case 2:
                    {
                        if (obj == null) {
                            obj = new SunCounterComparisonQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        int value = reader.ReadInt32();
                        // Stored as read, with no range check, so a negative count decodes as
                        // written.
                        obj.SunCounterValue = value;
                        break;
                    }
                default:
                    {
                        if (obj == null) {
                            obj = new SunCounterComparisonQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Unrecognised field numbers are skipped according to their wire type, so
                        // a message carrying extra fields still loads. The object is still created
                        // first, so a message holding only such fields yields an instance rather
                        // than null.
                        reader.SkipField();
                        break;
                    }
            }
        }
        // Reached when the message had no fields at all, for example a zero-length body. A fresh
        // default instance is still returned, so this method never returns null.
        if (obj == null) {
            obj = new SunCounterComparisonQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Marker query with no serialized state: after the type check nothing is written, so its
    /// encoded body is zero bytes.
    /// </summary>
    private static void Write(IsAliveQuery obj, ProtoWriter writer) {
        // This method handles only the exact IsAliveQuery layout, so an instance of any derived
        // class is sent to ThrowUnexpectedSubtype instead of being written as the base type.
        if (obj.GetType() != typeof(IsAliveQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(IsAliveQuery), obj.GetType());
        }
    }

    /// <summary>
    /// IsAliveQuery has no known fields, so every field in the stream is skipped. The result is the
    /// passed-in obj, or a new instance registered with NoteObject.
    /// </summary>
    private static IsAliveQuery Read(IsAliveQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (obj == null) {
                obj = new IsAliveQuery();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if (obj == null) {
            obj = new IsAliveQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Same empty-body pattern as IsAliveQuery: only the exact runtime type is checked.
    /// </summary>
    private static void Write(InHandQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(InHandQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(InHandQuery), obj.GetType());
        }
    }

    /// <summary>
    /// Every field is skipped, and an empty message still yields a new InHandQuery.
    /// </summary>
    private static InHandQuery Read(InHandQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (obj == null) {
                obj = new InHandQuery();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if (obj == null) {
            obj = new InHandQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes Side as field 1. The wire number comes from this switch, not from the enum's own
    /// numeric value: Left is 0, Right is 1 and Any is 2, and Read must keep the same table.
    /// </summary>
    private static void Write(AdjacentLaneQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(AdjacentLaneQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(AdjacentLaneQuery), obj.GetType());
        }
        InAdjacentLaneQuery.Direction value = obj.Side;
        // Field 1 is written every time, even for Left (0). Its header is tag 8, which is field 1
        // shifted left three bits with varint wire type 0, and it is followed by a single byte 0,
        // 1 or 2.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (value) {
            case InAdjacentLaneQuery.Direction.Left:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case InAdjacentLaneQuery.Direction.Right:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case InAdjacentLaneQuery.Direction.Any:
                ProtoWriter.WriteInt32(2, writer);
                break;
            // A value outside the three named members, such as an integer cast to the enum, is
            // passed to ProtoWriter.ThrowEnumException instead of being written.
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    /// <summary>
    /// Decodes field 1 back to InAdjacentLaneQuery.Direction with the inverse of Write's table. For
    /// example, the bytes 08 02 give Side = Any.
    /// </summary>
    private static AdjacentLaneQuery Read(AdjacentLaneQuery obj, ProtoReader reader) {
        int field;
        InAdjacentLaneQuery.Direction direction = default;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    {
                        if (obj == null) {
                            obj = new AdjacentLaneQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        int value = reader.ReadInt32();
                        switch (value) {
                            case 0:
                                direction = InAdjacentLaneQuery.Direction.Left;
                                break;
                            case 1:
                                direction = InAdjacentLaneQuery.Direction.Right;
                                break;
                            case 2:
                                direction = InAdjacentLaneQuery.Direction.Any;
                                break;
                            default:
                                // Numbers other than 0, 1 and 2 go to the reader's enum error
                                // path.
                                reader.ThrowEnumException(typeof(InAdjacentLaneQuery.Direction), value);
                                break;
                        }
                        // Assigned on every occurrence of field 1, so the last one in the stream
                        // decides Side.
                        obj.Side = direction;
                        break;
                    }
                default:
                    {
                        if (obj == null) {
                            obj = new AdjacentLaneQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Any other field number is skipped by its wire type.
                        reader.SkipField();
                        break;
                    }
            }
        }
        // An empty message still produces a default AdjacentLaneQuery.
        if (obj == null) {
            obj = new AdjacentLaneQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// TrickQuery carries no fields and encodes as an empty message.
    /// </summary>
    private static void Write(TrickQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(TrickQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(TrickQuery), obj.GetType());
        }
    }

    /// <summary>
    /// Fields found in the stream are skipped, so only the object's presence is carried.
    /// </summary>
    private static TrickQuery Read(TrickQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (obj == null) {
                obj = new TrickQuery();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if (obj == null) {
            obj = new TrickQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// No fields: only the exact-type check runs, and nothing is emitted.
    /// </summary>
    private static void Write(InLaneSameAsLaneQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(InLaneSameAsLaneQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(InLaneSameAsLaneQuery), obj.GetType());
        }
    }

    /// <summary>
    /// Every field is skipped, and the passed-in or newly created instance is returned.
    /// </summary>
    private static InLaneSameAsLaneQuery Read(InLaneSameAsLaneQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (obj == null) {
                obj = new InLaneSameAsLaneQuery();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if (obj == null) {
            obj = new InLaneSameAsLaneQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Uses the same Direction type and the same 0/1/2 table under field 1 as AdjacentLaneQuery.
    /// The encoded bytes of the two types are therefore identical and cannot tell them apart on
    /// their own.
    /// </summary>
    private static void Write(InLaneAdjacentToLaneQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(InLaneAdjacentToLaneQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(InLaneAdjacentToLaneQuery), obj.GetType());
        }
        InAdjacentLaneQuery.Direction value = obj.Side;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (value) {
            case InAdjacentLaneQuery.Direction.Left:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case InAdjacentLaneQuery.Direction.Right:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case InAdjacentLaneQuery.Direction.Any:
                ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    /// <summary>
    /// Mirror of the Write above. A value of 0 maps to Left, 1 to Right and 2 to Any, and any other
    /// number takes the enum error path.
    /// </summary>
    private static InLaneAdjacentToLaneQuery Read(InLaneAdjacentToLaneQuery obj, ProtoReader reader) {
        int field;
        InAdjacentLaneQuery.Direction direction = default;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    {
                        if (obj == null) {
                            obj = new InLaneAdjacentToLaneQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        int value = reader.ReadInt32();
                        switch (value) {
                            case 0:
                                direction = InAdjacentLaneQuery.Direction.Left;
                                break;
                            case 1:
                                direction = InAdjacentLaneQuery.Direction.Right;
                                break;
                            case 2:
                                direction = InAdjacentLaneQuery.Direction.Any;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(InAdjacentLaneQuery.Direction), value);
                                break;
                        }
                        // A repeated field 1 overwrites Side, so the last value wins.
                        obj.Side = direction;
                        break;
                    }
                default:
                    {
                        if (obj == null) {
                            obj = new InLaneAdjacentToLaneQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        if (obj == null) {
            obj = new InLaneAdjacentToLaneQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes the operator as field 1 and DamageTakenValue as field 2, both as varints and in that
    /// order. For example, GreaterOrEqual with value 3 encodes as 08 01 10 03.
    /// </summary>
    private static void Write(DamageTakenComparisonQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(DamageTakenComparisonQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(DamageTakenComparisonQuery), obj.GetType());
        }
        StatComparisonOperator value = obj.ComparisonOperator;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (value) {
            case StatComparisonOperator.Equal:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case StatComparisonOperator.GreaterOrEqual:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case StatComparisonOperator.LessOrEqual:
                ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                // Unmapped operator values go to ThrowEnumException instead of being written.
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
        // Field 2 is written even when the value is 0. A negative value written as an Int32 varint
        // takes ten bytes on the wire.
        int value2 = obj.DamageTakenValue;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value2, writer);
    }

    /// <summary>
    /// Reads field 1 (operator) and field 2 (DamageTakenValue) in whatever order they arrive, and
    /// each case sets only its own property.
    /// </summary>
    private static DamageTakenComparisonQuery Read(DamageTakenComparisonQuery obj, ProtoReader reader) {
        int field;
        StatComparisonOperator statComparisonOperator = default;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    {
                        if (obj == null) {
                            obj = new DamageTakenComparisonQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Same 0/1/2 operator table as Write, where 2 becomes LessOrEqual.
                        int value = reader.ReadInt32();
                        switch (value) {
                            case 0:
                                statComparisonOperator = StatComparisonOperator.Equal;
                                break;
                            case 1:
                                statComparisonOperator = StatComparisonOperator.GreaterOrEqual;
                                break;
                            case 2:
                                statComparisonOperator = StatComparisonOperator.LessOrEqual;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(StatComparisonOperator), value);
                                break;
                        }
                        obj.ComparisonOperator = statComparisonOperator;
                        break;
                    }
                case 2:
                    {
                        if (obj == null) {
                            obj = new DamageTakenComparisonQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Any int is accepted, with no bounds check.
                        int value = reader.ReadInt32();
                        obj.DamageTakenValue = value;
                        break;
                    }
                default:
                    {
                        if (obj == null) {
                            obj = new DamageTakenComparisonQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        // With no fields present, DamageTakenValue and ComparisonOperator keep the defaults of a
        // new instance.
        if (obj == null) {
            obj = new DamageTakenComparisonQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Empty-body marker query; the only work is rejecting subtypes.
    /// </summary>
    private static void Write(PlayerWithEmptyDeckQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(PlayerWithEmptyDeckQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(PlayerWithEmptyDeckQuery), obj.GetType());
        }
    }

    /// <summary>
    /// All fields are skipped, and the result is never null.
    /// </summary>
    private static PlayerWithEmptyDeckQuery Read(PlayerWithEmptyDeckQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (obj == null) {
                obj = new PlayerWithEmptyDeckQuery();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if (obj == null) {
            obj = new PlayerWithEmptyDeckQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// No data is serialized for IsActiveQuery beyond its type check.
    /// </summary>
    private static void Write(IsActiveQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(IsActiveQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(IsActiveQuery), obj.GetType());
        }
    }

    /// <summary>
    /// Skips any fields and returns the passed-in or a fresh instance.
    /// </summary>
    private static IsActiveQuery Read(IsActiveQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (obj == null) {
                obj = new IsActiveQuery();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if (obj == null) {
            obj = new IsActiveQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes nothing after the exact-type check, so the message body is empty.
    /// </summary>
    private static void Write(WillTriggerOnDeathEffectsQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(WillTriggerOnDeathEffectsQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(WillTriggerOnDeathEffectsQuery), obj.GetType());
        }
    }

    /// <summary>
    /// Every field is ignored, and the instance exists only as a marker.
    /// </summary>
    private static WillTriggerOnDeathEffectsQuery Read(WillTriggerOnDeathEffectsQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (obj == null) {
                obj = new WillTriggerOnDeathEffectsQuery();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if (obj == null) {
            obj = new WillTriggerOnDeathEffectsQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// ModifiedAttackQuery serializes no state, so its encoded body is empty.
    /// </summary>
    private static void Write(ModifiedAttackQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(ModifiedAttackQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(ModifiedAttackQuery), obj.GetType());
        }
    }

    /// <summary>
    /// Fields are skipped, and an empty stream still yields a new instance.
    /// </summary>
    private static ModifiedAttackQuery Read(ModifiedAttackQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (obj == null) {
                obj = new ModifiedAttackQuery();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if (obj == null) {
            obj = new ModifiedAttackQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// ModifiedHealthQuery serializes no state, only the subtype check runs.
    /// </summary>
    private static void Write(ModifiedHealthQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(ModifiedHealthQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(ModifiedHealthQuery), obj.GetType());
        }
    }

    /// <summary>
    /// Same skip-all loop as the other marker queries.
    /// </summary>
    private static ModifiedHealthQuery Read(ModifiedHealthQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (obj == null) {
                obj = new ModifiedHealthQuery();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if (obj == null) {
            obj = new ModifiedHealthQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Guid is an int here and is written raw as a field 1 varint. For example, 300 becomes 08 AC
    /// 02: the low seven bits with the continuation bit set, then the remaining bits.
    /// </summary>
    private static void Write(CardGuidQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(CardGuidQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(CardGuidQuery), obj.GetType());
        }
        int value = obj.Guid;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value, writer);
    }

    /// <summary>
    /// Restores Guid from field 1 and skips all other fields.
    /// </summary>
    private static CardGuidQuery Read(CardGuidQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    {
                        if (obj == null) {
                            obj = new CardGuidQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        int value = reader.ReadInt32();
                        // A repeated field 1 overwrites Guid, so the last value wins.
                        obj.Guid = value;
                        break;
                    }
                default:
                    {
                        if (obj == null) {
                            obj = new CardGuidQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        if (obj == null) {
            obj = new CardGuidQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Ability is written as a raw int under field 1. Unlike the enum fields, no mapping table is
    /// involved, so any int round-trips unchanged.
    /// </summary>
    private static void Write(HasNamedAbilityQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(HasNamedAbilityQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(HasNamedAbilityQuery), obj.GetType());
        }
        int value = obj.Ability;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value, writer);
    }

    /// <summary>
    /// Reads Ability from field 1. Ability keeps the new instance's default when the field is
    /// missing.
    /// </summary>
    private static HasNamedAbilityQuery Read(HasNamedAbilityQuery obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    {
                        if (obj == null) {
                            obj = new HasNamedAbilityQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        int value = reader.ReadInt32();
                        obj.Ability = value;
                        break;
                    }
                default:
                    {
                        if (obj == null) {
                            obj = new HasNamedAbilityQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        if (obj == null) {
            obj = new HasNamedAbilityQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// The field order is reversed compared with DamageTakenComparisonQuery: NumCards is field 1
    /// and the operator is field 2, so the two layouts are not interchangeable. For example, 2
    /// cards with LessOrEqual encodes as 08 02 10 02.
    /// </summary>
    private static void Write(CardsInHandQuery obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(CardsInHandQuery)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(CardsInHandQuery), obj.GetType());
        }
        int value = obj.NumCards;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value, writer);
        // The operator uses the same 0/1/2 table as the other comparison queries, but under field
        // 2 here.
        StatComparisonOperator value2 = obj.ComparisonOperator;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        switch (value2) {
            case StatComparisonOperator.Equal:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case StatComparisonOperator.GreaterOrEqual:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case StatComparisonOperator.LessOrEqual:
                ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value2);
                break;
        }
    }

    /// <summary>
    /// Accepts fields 1 and 2 in any order and merges them onto obj when one is supplied.
    /// </summary>
    private static CardsInHandQuery Read(CardsInHandQuery obj, ProtoReader reader) {
        int field;
        StatComparisonOperator statComparisonOperator = default;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    {
                        if (obj == null) {
                            obj = new CardsInHandQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // NumCards is stored as read, with no check against negative values.
                        int value = reader.ReadInt32();
                        obj.NumCards = value;
                        break;
                    }
                case 2:
                    {
                        if (obj == null) {
                            obj = new CardsInHandQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Field 2 carries the operator here, and values outside 0 to 2 go to the
                        // enum error path.
                        int value = reader.ReadInt32();
                        switch (value) {
                            case 0:
                                statComparisonOperator = StatComparisonOperator.Equal;
                                break;
                            case 1:
                                statComparisonOperator = StatComparisonOperator.GreaterOrEqual;
                                break;
                            case 2:
                                statComparisonOperator = StatComparisonOperator.LessOrEqual;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(StatComparisonOperator), value);
                                break;
                        }
                        obj.ComparisonOperator = statComparisonOperator;
                        break;
                    }
                default:
                    {
                        if (obj == null) {
                            obj = new CardsInHandQuery();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        // A message with no fields still yields a CardsInHandQuery with its default values.
        if (obj == null) {
            obj = new CardsInHandQuery();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
}
