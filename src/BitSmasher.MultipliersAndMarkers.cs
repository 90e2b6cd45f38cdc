/*
 * Converts engine component objects to and from protocol-buffer bytes using protobuf-net's
 * ProtoWriter and ProtoReader, through private static Write and Read overloads chosen by parameter
 * type. Each writer first requires the runtime type to equal the declared type, then emits that
 * type's fields. Most types here emit none; QueryMultiplier emits its EntityQuery as a
 * length-delimited sub-item handled by the EntityQuery overloads, and SunGainedMultiplier emits
 * its faction as a varint. Each reader loops over field headers until the reader reports zero,
 * creates and registers the instance when the first field arrives, decodes the fields it knows and
 * skips the rest. An empty body or a null input still yields a new instance, so no reader here
 * returns null, and faction values are limited to three declared enum members in both directions.
 */
using ProtoBuf.Meta;
public sealed partial class BitSmasher : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.HeroHealthMultiplier Read(BravoNor.Engine.Components.HeroHealthMultiplier obj, global::ProtoBuf.ProtoReader reader)
    {
        // Holds the decoded faction between the enum switch and the property assignment. It starts
        // as default(FactionType) but reaches obj.Faction only inside case 1, so a message without
        // field 1 leaves Faction at whatever the constructor or the incoming instance already
        // held.
        global::BravoNor.Engine.FactionType oneofFactionOriginal = default;
        int fieldNumber;
        // ReadFieldHeader yields the next field number, or zero once the current message or
        // sub-item is exhausted, so the loop runs once per encoded field. For a body with field 1
        // and then field 5, the first pass decodes the faction, the second skips field 5, and the
        // third reads zero and exits.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                // Field 1 carries the faction as a varint. If field 1 appears more than once, each
                // occurrence overwrites the previous one, so the last occurrence wins.
                case 1:
                    // The instance is created only when the first field arrives, and NoteObject
                    // registers it with the reader before any member is filled in. An instance
                    // passed in by the caller is reused instead.
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.HeroHealthMultiplier(), reader); }
                    int enumValue = reader.ReadInt32();
                    // The integer is compared with each declared member's numeric value. A wire
                    // value equal to (int)FactionType.Zombies becomes Zombies, while a number
                    // matching none of the three members goes to the default branch.
                    switch (enumValue)
                    {
                        case (int)global::BravoNor.Engine.FactionType.Plants: oneofFactionOriginal = global::BravoNor.Engine.FactionType.Plants; break;
                        case (int)global::BravoNor.Engine.FactionType.Zombies: oneofFactionOriginal = global::BravoNor.Engine.FactionType.Zombies; break;
                        case (int)global::BravoNor.Engine.FactionType.All: oneofFactionOriginal = global::BravoNor.Engine.FactionType.All; break;
                        // ThrowEnumException reports the enum type and the raw number, so an
                        // undeclared value fails the whole read instead of being stored as an
                        // unnamed enum value.
                        default: reader.ThrowEnumException(typeof(global::BravoNor.Engine.FactionType), enumValue); break;
                    }

                    // Reached only after a successful match, because the default branch throws.
                    // Adding a FactionType member needs a matching case here and in the
                    // SunGainedMultiplier writer and reader; otherwise data using that member is
                    // rejected.
                    obj.Faction = oneofFactionOriginal;
                    break;
                // Unknown field numbers are not errors. The object is still created, and SkipField
                // consumes the payload according to its wire type, which leaves the reader
                // positioned on the next header.
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.HeroHealthMultiplier(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // Covers an empty body, where the loop never runs. A null input still yields a fresh
        // instance, and a non-null input comes back as the same reference.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.HeroHealthMultiplier(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.QueryMultiplier obj, global::ProtoBuf.ProtoWriter writer)
    {
        // The comparison uses type equality, not assignability, so an instance of a derived class
        // is rejected rather than written as the base type. Because GetType is called on obj, obj
        // must not be null.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.QueryMultiplier))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.QueryMultiplier), ((object)obj).GetType());
        }
        // A null Query omits field 1 entirely. Nothing is written for it, and a reader then keeps
        // its own current Query.
        global::BravoNor.Engine.EntityQuery val = obj.Query;
        if (val != null)
        {
            // Field 1 uses the length-delimited wire type, which nested messages use. On the wire
            // its header is the single byte (1 << 3) | 2 = 10.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            // StartSubItem opens the nested message and returns a token marking where its length
            // framing begins. That token must be given to EndSubItem for this same sub-item before
            // any other outer field is written.
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
            // Overload resolution on the static type of val selects this class's EntityQuery
            // writer, so that method produces the nested payload.
            Write(val, writer);
            // Closing the sub-item finalizes its length framing. Without it, any outer fields
            // written afterwards would be counted as part of the query.
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.QueryMultiplier Read(BravoNor.Engine.Components.QueryMultiplier obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Only outer fields appear here. The nested query is consumed inside its own sub-item, so
        // the EntityQuery's fields never show up in this loop.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                // Field 1 holds the nested EntityQuery; the inner block keeps the sub-item token
                // and the decoded value local to this case.
                case 1:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.QueryMultiplier(), reader); }
                    {
                        // StartSubItem confines the reader to the nested message. The EntityQuery
                        // reader's header loop then sees zero at the end of the query bytes
                        // instead of reading on into the outer message.
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The current obj.Query is passed in, so an existing query is filled in
                        // place rather than replaced. When it is null, the nested reader receives
                        // null.
                        global::BravoNor.Engine.EntityQuery newField = Read(obj.Query, reader);
                        // EndSubItem returns the reader to the outer message. It must be paired
                        // with the token from StartSubItem just above.
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // The property is assigned only for a non-null result, so a null return
                        // keeps whatever Query the object already had.
                        if (newField != null)
                        {
                            obj.Query = newField;
                        }
                    }
                    break;
                default:
                    // Unknown outer fields are skipped once the instance exists; for example, a
                    // field 2 varint has header byte (2 << 3) | 0 = 16.
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.QueryMultiplier(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // With no fields at all, a QueryMultiplier is still returned, and its Query stays at its
        // constructed value.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.QueryMultiplier(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.TargetAttackMultiplier obj, global::ProtoBuf.ProtoWriter writer)
    {
        // The exact-type check is the whole body. No members are serialized, so an instance
        // contributes an empty payload inside whatever framing the caller writes around it.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.TargetAttackMultiplier))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.TargetAttackMultiplier), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.TargetAttackMultiplier Read(BravoNor.Engine.Components.TargetAttackMultiplier obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // No case exists for any field number, so every field present goes to the default branch.
        // A payload from the matching Write is empty, and the loop exits on the first header read.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.TargetAttackMultiplier(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // The result depends only on the incoming instance: a non-null obj is returned unchanged
        // as the same reference, and null produces a fresh default instance.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.TargetAttackMultiplier(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.TargetHealthMultiplier obj, global::ProtoBuf.ProtoWriter writer)
    {
        // The type check is the only step, so a derived-type instance throws here even though no
        // data would be written for it.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.TargetHealthMultiplier))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.TargetHealthMultiplier), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.TargetHealthMultiplier Read(BravoNor.Engine.Components.TargetHealthMultiplier obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Reading headers until zero still matters when nothing is decoded. It drains any fields
        // another encoder may have written, so the caller resumes at the right position.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    // For example, a body holding field 3 as a varint (header (3 << 3) | 0 = 24)
                    // creates the instance on that header and then skips the value.
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.TargetHealthMultiplier(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.TargetHealthMultiplier(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.SunGainedMultiplier obj, global::ProtoBuf.ProtoWriter writer)
    {
        // After this check, the writer encodes the faction as field 1.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.SunGainedMultiplier))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.SunGainedMultiplier), ((object)obj).GetType());
        }
        // Faction is a value type, so unlike the Query field there is no null check. Field 1 is
        // written for every instance, including one holding the enum's default value.
        global::BravoNor.Engine.FactionType val = obj.Faction;
        {
            // For field 1 with the varint wire type, the header is the single byte (1 << 3) | 0 =
            // 8. It is emitted before the value is matched below.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::BravoNor.Engine.FactionType oneofFactionOriginal = val;
            // The switch writes each declared member's numeric value explicitly. A value cast from
            // an undeclared integer matches no case and goes to the default branch.
            switch ((int)oneofFactionOriginal)
            {
                case (int)global::BravoNor.Engine.FactionType.Plants: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::BravoNor.Engine.FactionType.Plants, writer); break;
                case (int)global::BravoNor.Engine.FactionType.Zombies: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::BravoNor.Engine.FactionType.Zombies, writer); break;
                case (int)global::BravoNor.Engine.FactionType.All: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::BravoNor.Engine.FactionType.All, writer); break;
                // Throwing here stops the write. The readers reject the same undeclared values, so
                // both directions accept the same three members.
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, oneofFactionOriginal); break;
            }

        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.SunGainedMultiplier Read(BravoNor.Engine.Components.SunGainedMultiplier obj, global::ProtoBuf.ProtoReader reader)
    {
        global::BravoNor.Engine.FactionType oneofFactionOriginal = default;
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                // Mirrors the writer above, so a written value decodes to the same member. For
                // example, Faction = All is written as header 8 followed by (int)All, and reading
                // that body assigns All.
                case 1:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.SunGainedMultiplier(), reader); }
                    // The varint is read as a 32-bit integer so it can be compared with each
                    // member's numeric value cast to int.
                    int enumValue = reader.ReadInt32();
                    switch (enumValue)
                    {
                        case (int)global::BravoNor.Engine.FactionType.Plants: oneofFactionOriginal = global::BravoNor.Engine.FactionType.Plants; break;
                        case (int)global::BravoNor.Engine.FactionType.Zombies: oneofFactionOriginal = global::BravoNor.Engine.FactionType.Zombies; break;
                        case (int)global::BravoNor.Engine.FactionType.All: oneofFactionOriginal = global::BravoNor.Engine.FactionType.All; break;
                        default: reader.ThrowEnumException(typeof(global::BravoNor.Engine.FactionType), enumValue); break;
                    }

                    obj.Faction = oneofFactionOriginal;
                    break;
                // Any other field number ensures the instance exists and is skipped without
                // touching Faction.
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.SunGainedMultiplier(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // If field 1 never arrives, the returned object keeps its prior or constructed Faction,
        // because the local decoded value is assigned only inside case 1.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.SunGainedMultiplier(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.TargetAttackOrHealthMultiplier obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Exact-type check only. No field follows, so instances cannot be told apart on the wire,
        // only their presence is recorded.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.TargetAttackOrHealthMultiplier))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.TargetAttackOrHealthMultiplier), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.TargetAttackOrHealthMultiplier Read(BravoNor.Engine.Components.TargetAttackOrHealthMultiplier obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Each header leads to SkipField whatever its wire type; varint, fixed-width and
        // length-delimited payloads are all consumed by the library.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.TargetAttackOrHealthMultiplier(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // An empty body and a body of only unknown fields both end here with an instance that has
        // no decoded members.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.TargetAttackOrHealthMultiplier(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.DrawnCardCostMultiplier obj, global::ProtoBuf.ProtoWriter writer)
    {
        // With no fields written, a DrawnCardCostMultiplier round-trips as an empty message and is
        // read back as a default-constructed instance.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.DrawnCardCostMultiplier))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.DrawnCardCostMultiplier), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.DrawnCardCostMultiplier Read(BravoNor.Engine.Components.DrawnCardCostMultiplier obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    // Creation happens before SkipField, so even a message made entirely of
                    // unrecognised fields yields a registered instance.
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.DrawnCardCostMultiplier(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.DrawnCardCostMultiplier(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.Burst obj, global::ProtoBuf.ProtoWriter writer)
    {
        // A Burst of exactly this type writes nothing. Any subtype raises ThrowUnexpectedSubtype,
        // which receives the expected type first and the actual type second.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.Burst))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Burst), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.Burst Read(BravoNor.Engine.Components.Burst obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // The loop condition is greater than zero, so the zero that ReadFieldHeader returns at the
        // end of the body is what stops reading.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.Burst(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // When the caller passes an existing Burst, this line does nothing and that same reference
        // is returned.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.Burst(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.WaterTerrain obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the object's presence is encoded; no member of WaterTerrain reaches the writer.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.WaterTerrain))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.WaterTerrain), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.WaterTerrain Read(BravoNor.Engine.Components.WaterTerrain obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Fields sent for WaterTerrain by other encoders are consumed here without being stored.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.WaterTerrain(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.WaterTerrain(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.Continuous obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Adding a serialized member to Continuous would need a WriteFieldHeader plus a value
        // write here, and a matching case in the reader below.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.Continuous))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Continuous), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.Continuous Read(BravoNor.Engine.Components.Continuous obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Fields are matched by number, not by position, so the order of fields in the stream
        // makes no difference to this loop.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.Continuous(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // Ensures a non-null result even if the loop ended at once on the first header.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.Continuous(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.DestroyCardEffectDescriptor obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Type check only. Nothing written here depends on the descriptor's state.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.DestroyCardEffectDescriptor))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.DestroyCardEffectDescriptor), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.DestroyCardEffectDescriptor Read(BravoNor.Engine.Components.DestroyCardEffectDescriptor obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // For example, a field 2 length-delimited entry of three bytes has header (2 << 3) | 2 =
        // 18 followed by a length of 3; SkipField consumes the length byte and all three payload
        // bytes.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.DestroyCardEffectDescriptor(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // A null input with no fields yields a new DestroyCardEffectDescriptor registered through
        // NoteObject.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.DestroyCardEffectDescriptor(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.DiscardFromPlayTrigger obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Rejects derived types before anything is written, so a failed write leaves no partial
        // payload from this method.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.DiscardFromPlayTrigger))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.DiscardFromPlayTrigger), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.DiscardFromPlayTrigger Read(BravoNor.Engine.Components.DiscardFromPlayTrigger obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Every iteration reaches the default branch, so the instance is created on the first
        // header at the latest.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.DiscardFromPlayTrigger(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // Reached with a null obj only when the body contained no fields at all.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.DiscardFromPlayTrigger(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.ExtraAttackEffectDescriptor obj, global::ProtoBuf.ProtoWriter writer)
    {
        // The empty body means ExtraAttackEffectDescriptor carries no encoded data of its own
        // here.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.ExtraAttackEffectDescriptor))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.ExtraAttackEffectDescriptor), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.ExtraAttackEffectDescriptor Read(BravoNor.Engine.Components.ExtraAttackEffectDescriptor obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Without a case for field 1 or any other number, data written by an encoder that does
        // emit fields is discarded rather than rejected.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.ExtraAttackEffectDescriptor(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // Returns the caller's instance untouched, or a new one when the caller passed null.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.ExtraAttackEffectDescriptor(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.FaceDown obj, global::ProtoBuf.ProtoWriter writer)
    {
        // FaceDown is encoded as an empty message after the exact-type check.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.FaceDown))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.FaceDown), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.FaceDown Read(BravoNor.Engine.Components.FaceDown obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // A body containing only zero-length sub-messages or varints still just loops through
        // SkipField, field by field.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.FaceDown(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // Ensures a non-null result when nothing was read.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.FaceDown(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.GrassTerrain obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Exact-type equality check; nothing else is written.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.GrassTerrain))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.GrassTerrain), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.GrassTerrain Read(BravoNor.Engine.Components.GrassTerrain obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Fields are consumed one header at a time until the reader reports the end of this
        // message.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.GrassTerrain(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // Ensures a non-null result if no field created the instance.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.GrassTerrain(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.HighgroundTerrain obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Type check only; HighgroundTerrain contributes no fields.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.HighgroundTerrain))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.HighgroundTerrain), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.HighgroundTerrain Read(BravoNor.Engine.Components.HighgroundTerrain obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Any field here is skipped, so the type has nothing to round-trip beyond its existence.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.HighgroundTerrain(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.HighgroundTerrain(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Exact-type check; the descriptor is written as an empty message.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor Read(BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Incoming fields are skipped by number and wire type, and none are stored.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        // Falls back to a new MoveCardToLanesEffectDescriptor when the input was null and the body
        // empty.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.Plants obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only an exact Plants instance passes; no fields follow.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.Plants))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Plants), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.Plants Read(BravoNor.Engine.Components.Plants obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // With no known fields, reading is just a walk over headers and payloads to the end of the
        // message.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.Plants(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.Plants(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.PlaysFaceDown obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Type check only; PlaysFaceDown writes an empty body.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.PlaysFaceDown))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.PlaysFaceDown), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.PlaysFaceDown Read(BravoNor.Engine.Components.PlaysFaceDown obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Each header is followed by SkipField so the next ReadFieldHeader starts on a field
        // boundary.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.PlaysFaceDown(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.PlaysFaceDown(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.PlayTrigger obj, global::ProtoBuf.ProtoWriter writer)
    {
        // The exact-type check is the only work; PlayTrigger writes no fields.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.PlayTrigger))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.PlayTrigger), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.PlayTrigger Read(BravoNor.Engine.Components.PlayTrigger obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Skips every field present, leaving any caller-supplied PlayTrigger untouched.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.PlayTrigger(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.PlayTrigger(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor obj, global::ProtoBuf.ProtoWriter writer)
    {
        // No members are emitted after the exact-type check.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor Read(BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Fields encoded for this descriptor are consumed and dropped.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.RevealTrigger obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Exact-type check only; RevealTrigger writes an empty body.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.RevealTrigger))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.RevealTrigger), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.RevealTrigger Read(BravoNor.Engine.Components.RevealTrigger obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // The loop only moves the reader past any fields, ending when a header of zero is read.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.RevealTrigger(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.RevealTrigger(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.Slowed obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only an exact Slowed passes the check; nothing is written afterwards.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.Slowed))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Slowed), ((object)obj).GetType());
        }
    }

    /// <summary>
    /// Applies a protocol-buffer reader to an existing instance (which may be null)
    /// </summary>
    private static BravoNor.Engine.Components.Slowed Read(BravoNor.Engine.Components.Slowed obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Every field is skipped, so a Slowed read from any body matches a default-constructed
        // one.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                default:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.Slowed(), reader); }
                    reader.SkipField();
                    break;
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BravoNor.Engine.Components.Slowed(), reader); }
        return obj;
    }

    /// <summary>
    /// Writes the supplied instance using a protocol-buffer writer
    /// </summary>
    private static void Write(BravoNor.Engine.Components.SlowEffectDescriptor obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Exact-type check only; after it SlowEffectDescriptor writes nothing, so its encoded form
        // is an empty message.
        if (((object)obj).GetType() != typeof(global::BravoNor.Engine.Components.SlowEffectDescriptor))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.SlowEffectDescriptor), ((object)obj).GetType());
        }
    }

}
