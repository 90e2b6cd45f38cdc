/*
 * Encodes and decodes the pvp join and configuration messages in protocol buffer wire format, with
 * one static Write and one Read overload per message type. Write overloads emit the fields of an
 * instance of exactly that type; Read overloads either build a new instance or merge into the one
 * passed in. Nested messages link the overloads: ClientPvpResponseDto calls the pairs for
 * PvpConfig and RngSeedData, and PvpConfig calls the PlayerParameters pair. Every Read follows one
 * loop: take field headers until the reader returns zero, create the target on its first field,
 * skip unknown numbers, and return an empty instance if no field arrived.
 */
using ProtoBuf.Meta;
using ProtoBuf;
public sealed partial class BitSmasher : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Decodes a CommandSuccessResponseDto. Field 1 becomes CommandType, and any other field number
    /// is skipped, so a message carrying extra fields still decodes instead of failing.
    /// </summary>
    static global::BravoNor.Engine.Dtos.CommandSuccessResponseDto Read(global::BravoNor.Engine.Dtos.CommandSuccessResponseDto value, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns zero at the end of the stream or of the current length-limited
        // sub-item, which ends the loop. The switch then dispatches on the field number alone.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber)
        {
            case 1:
                // The instance is created only when the first field arrives, and only if the
                // caller passed null; a non-null value is filled in place. NoteObject registers
                // the new instance with the reader before any of its fields are set.
                if (value == null) { value = new global::BravoNor.Engine.Dtos.CommandSuccessResponseDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                string val1;
                val1 = source.ReadString();
                // Assigning only a non-null result keeps whatever CommandType the instance already
                // held.
                if (val1 != null) { value.CommandType = val1; }
                break;
            default:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.CommandSuccessResponseDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                source.SkipField();
                break;
        } }
        // A message with no fields still returns a fresh default instance, so this method never
        // returns null.
        if (value == null) { value = new global::BravoNor.Engine.Dtos.CommandSuccessResponseDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }  return value;
    }
    /// <summary>
    /// Encodes a JoinGameWithTicketCommandDto, whose only field is Ticket as field 1.
    /// </summary>
    static void Write(global::BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto value, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted. An instance of a derived class throws through
        // ThrowUnexpectedSubtype, because this overload writes only the declared type's fields and
        // would otherwise drop the extra data silently.
        if ((((object)value).GetType() != typeof(global
            ::BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto)))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto
            ), ((object)value).GetType());
        string val0 = value.Ticket;
        // A null Ticket writes nothing at all, so a reader leaves Ticket at its default. For
        // Ticket "abc" the bytes are header 0x0A (field 1 shifted left by three, OR wire type 2),
        // then length 3, then the three characters.
        if (val0 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(val0, dest); }
    }
    /// <summary>
    /// Decodes JoinGameWithTicketCommandDto using the shared pattern. Field 1 fills Ticket;
    /// anything else is skipped.
    /// </summary>
    static global::BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto Read(global::BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto value, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber)
        {
            case 1:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                string val0;
                val0 = source.ReadString();
                if (val0 != null) { value.Ticket = val0; }
                break;
            default:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                source.SkipField();
                break;
        } }
        if (value == null) { value = new global::BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }  return value;
    }
    /// <summary>
    /// Encodes the pvp response in field-number order: status 1, reason 2, EntityModel 3, PvpConfig
    /// 4, RngSeedData 5. Each of these is omitted when null.
    /// </summary>
    static void Write(global::BravoNor.Engine.Dtos.ClientPvpResponseDto value, ProtoBuf.ProtoWriter dest)
    {
        if ((((object)value).GetType() != typeof(global
            ::BravoNor.Engine.Dtos.ClientPvpResponseDto)))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Dtos.ClientPvpResponseDto
            ), ((object)value).GetType());
        string val0 = value.status;
        if (val0 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(val0, dest); }
        string val1 = value.reason;
        if (val1 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(val1, dest); }
        global::BravoNor.Engine.EntityModel val2 = value.EntityModel;
        // Nested messages use the length-delimited wire type. StartSubItem opens a region whose
        // length is settled by the matching EndSubItem, so each token has to be closed exactly
        // once, after the nested Write returns. The inner Write call resolves by argument type to
        // the EntityModel overload.
        if (val2 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoWriter.StartSubItem(val2, dest); Write(val2, dest); ProtoBuf.ProtoWriter.EndSubItem(token0, dest); }
        global::BravoNor.Engine.Dtos.PvpConfig val3 = value.PvpConfig;
        if (val3 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoWriter.StartSubItem(val3, dest); Write(val3, dest); ProtoBuf.ProtoWriter.EndSubItem(token1, dest); }
        global::BravoNor.Engine.Dtos.RngSeedData val4 = value.RngSeedData;
        if (val4 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(val4, dest); Write(val4, dest); ProtoBuf.ProtoWriter.EndSubItem(token2, dest); }
    }
    /// <summary>
    /// Decodes the pvp response. Fields 1 and 2 are strings, fields 3 to 5 are nested messages read
    /// through the matching Read overloads, and unknown numbers are skipped.
    /// </summary>
    static global::BravoNor.Engine.Dtos.ClientPvpResponseDto Read(global::BravoNor.Engine.Dtos.ClientPvpResponseDto value, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber)
        {
            case 1:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.ClientPvpResponseDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                string val2;
                val2 = source.ReadString();
                if (val2 != null) { value.status = val2; }
                break;
            case 2:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.ClientPvpResponseDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                string val3;
                val3 = source.ReadString();
                if (val3 != null) { value.reason = val3; }
                break;
            case 3:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.ClientPvpResponseDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                // The current EntityModel is passed into the nested Read, so a second occurrence
                // of field 3 merges its fields into the first instance instead of replacing it.
                var val4 = value.EntityModel;
                ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoReader.StartSubItem(source);
                // EndSubItem must run right after the nested Read. It checks that the sub-message
                // was consumed up to its length prefix, and it restores the outer limit so the
                // loop can go on with the next outer field.
                val4 = Read(val4, source); ProtoBuf.ProtoReader.EndSubItem(token0, source);
                global::BravoNor.Engine.EntityModel val5 = val4;
                // The property is assigned only when the nested Read returned an object. Since
                // that Read is given the existing instance and merges into it, this normally
                // reassigns the same reference.
                if (val5 != null) { value.EntityModel = val5; }
                break;
            case 4:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.ClientPvpResponseDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                var val6 = value.PvpConfig;
                ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(source);
                val6 = Read(val6, source); ProtoBuf.ProtoReader.EndSubItem(token1, source);
                global::BravoNor.Engine.Dtos.PvpConfig val7 = val6;
                // This has the same effect as the EntityModel step: a repeated field 4 merges into
                // the PvpConfig already on the response.
                if (val7 != null) { value.PvpConfig = val7; }
                break;
            case 5:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.ClientPvpResponseDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                var val8 = value.RngSeedData;
                ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
                val8 = Read(val8, source); ProtoBuf.ProtoReader.EndSubItem(token2, source);
                global::BravoNor.Engine.Dtos.RngSeedData val9 = val8;
                // RngSeedData is merged and assigned in the same way as the other two nested
                // fields.
                if (val9 != null) { value.RngSeedData = val9; }
                break;
            default:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.ClientPvpResponseDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                source.SkipField();
                break;
        } }
        if (value == null) { value = new global::BravoNor.Engine.Dtos.ClientPvpResponseDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }  return value;
    }
    /// <summary>
    /// Encodes PvpConfig. PlayerParameters goes to field 1 and OpponentSelectionData to field 2,
    /// both as nested messages, then NodeId as a string in field 3. Any null member is left out.
    /// </summary>
    static void Write(global::BravoNor.Engine.Dtos.PvpConfig value, ProtoBuf.ProtoWriter dest)
    {
        if ((((object)value).GetType() != typeof(global
            ::BravoNor.Engine.Dtos.PvpConfig)))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Dtos.PvpConfig
            ), ((object)value).GetType());
        global::BravoNor.Engine.Utilities.PlayerParameters val0 = value.PlayerParameters;
        // This Write call resolves to the PlayerParameters overload, which writes all of its
        // numeric and boolean fields inside this length-delimited region.
        if (val0 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoWriter.StartSubItem(val0, dest); Write(val0, dest); ProtoBuf.ProtoWriter.EndSubItem(token0, dest); }
        global::BravoNor.Engine.Dtos.PlayerSelectionData val1 = value.OpponentSelectionData;
        // OpponentSelectionData is written through the PlayerSelectionData overload, which is the
        // same one JoinRequestDto uses for its SelectionData.
        if (val1 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoWriter.StartSubItem(val1, dest); Write(val1, dest); ProtoBuf.ProtoWriter.EndSubItem(token1, dest); }
        string val2 = value.NodeId;
        if (val2 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(val2, dest); }
    }
    /// <summary>
    /// Decodes PvpConfig. The two nested fields merge into existing instances, and NodeId is set
    /// only when a string comes back.
    /// </summary>
    static global::BravoNor.Engine.Dtos.PvpConfig Read(global::BravoNor.Engine.Dtos.PvpConfig value, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber)
        {
            case 1:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.PvpConfig(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                var val0 = value.PlayerParameters;
                ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoReader.StartSubItem(source);
                // Passing the existing PlayerParameters makes a repeated field 1 update that
                // object field by field. Fields absent from the later occurrence keep their
                // earlier values.
                val0 = Read(val0, source); ProtoBuf.ProtoReader.EndSubItem(token0, source);
                global::BravoNor.Engine.Utilities.PlayerParameters val1 = val0;
                if (val1 != null) { value.PlayerParameters = val1; }
                break;
            case 2:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.PvpConfig(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                var val2 = value.OpponentSelectionData;
                ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(source);
                // The opponent's selection data is read in the same merging way, inside its own
                // sub-item bounds.
                val2 = Read(val2, source); ProtoBuf.ProtoReader.EndSubItem(token1, source);
                global::BravoNor.Engine.Dtos.PlayerSelectionData val3 = val2;
                if (val3 != null) { value.OpponentSelectionData = val3; }
                break;
            case 3:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.PvpConfig(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                string val4;
                val4 = source.ReadString();
                // A NodeId that arrives more than once keeps the last value read.
                if (val4 != null) { value.NodeId = val4; }
                break;
            default:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.PvpConfig(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                source.SkipField();
                break;
        } }
        if (value == null) { value = new global::BravoNor.Engine.Dtos.PvpConfig(); ProtoBuf.ProtoReader.NoteObject(value, source); }  return value;
    }
    /// <summary>
    /// Encodes RngSeedData as two unsigned varints, Seed in field 1 and Calls in field 2.
    /// </summary>
    static void Write(global::BravoNor.Engine.Dtos.RngSeedData value, ProtoBuf.ProtoWriter dest)
    {
        if ((((object)value).GetType() != typeof(global
            ::BravoNor.Engine.Dtos.RngSeedData)))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Dtos.RngSeedData
            ), ((object)value).GetType());
        // Unlike the strings and nested messages, both numbers are always written, even when they
        // are zero. For example, Calls = 300 produces header 0x10 followed by the varint bytes
        // 0xAC 0x02.
        ulong val0 = value.Seed;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteUInt64(val0, dest);
        ulong val1 = value.Calls;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteUInt64(val1, dest);
    }
    /// <summary>
    /// Decodes RngSeedData. Seed and Calls are read as unsigned 64-bit varints; if either field is
    /// missing, it keeps the instance's existing value.
    /// </summary>
    static global::BravoNor.Engine.Dtos.RngSeedData Read(global::BravoNor.Engine.Dtos.RngSeedData value, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber)
        {
            case 1:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.RngSeedData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                ulong val0;
                val0 = source.ReadUInt64();
                // No null check is needed because ulong is a value type. Each occurrence of field
                // 1 overwrites Seed, so the last one wins.
                value.Seed = val0;
                break;
            case 2:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.RngSeedData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                ulong val1;
                val1 = source.ReadUInt64();
                value.Calls = val1;
                break;
            default:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.RngSeedData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                source.SkipField();
                break;
        } }
        if (value == null) { value = new global::BravoNor.Engine.Dtos.RngSeedData(); ProtoBuf.ProtoReader.NoteObject(value, source); }  return value;
    }
    /// <summary>
    /// Encodes PlayerParameters. Fields 1 to 14 and 16 are always written, and the SuperBlockTable
    /// in field 15 is written only when present.
    /// </summary>
    static void Write(global::BravoNor.Engine.Utilities.PlayerParameters value, ProtoBuf.ProtoWriter dest)
    {
        if ((((object)value).GetType() != typeof(global
            ::BravoNor.Engine.Utilities.PlayerParameters)))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Utilities.PlayerParameters
            ), ((object)value).GetType());
        // The header for field 1 is written before the enum value is checked. Only 0, 1 and 2 are
        // encoded; any other FactionType value reaches ThrowEnumException after the header has
        // already gone out.
        global::BravoNor.Engine.FactionType val0 = value.Faction;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        switch ((int)val0)
        {
            case 0:
                ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                break;
            case 1:
                ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                break;
            case 2:
                ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(dest, val0);
                break;
        }
        // Each int is written as a plain varint. Under standard protobuf int32 encoding a negative
        // value, for example a negative InitialHealth, takes ten bytes, because it is
        // sign-extended to 64 bits.
        int val1 = value.MinimumDeckSize;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
        int val2 = value.InitialCardsToDrawFromDeck;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val2, dest);
        int val3 = value.InitialCardsToDrawFromSuperpowerPool;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val3, dest);
        int val4 = value.NumCardsToDrawPerTurn;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
        int val5 = value.InitialSunCount;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val5, dest);
        // Booleans go out as a varint of 0 or 1, so false is still written explicitly rather than
        // omitted.
        bool val6 = value.ShuffleDeckAtStartOfGame;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(val6, dest);
        bool val7 = value.ShuffleSuperpowerPoolAtStartOfGame;
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(val7, dest);
        bool val8 = value.MulliganAtStartOfGame;
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(val8, dest);
        int val9 = value.MaxHandSize;
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val9, dest);
        int val10 = value.InitialHealth;
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val10, dest);
        int val11 = value.SuperBlockChance;
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val11, dest);
        int val12 = value.SuperBlockHealthThreshold;
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val12, dest);
        int val13 = value.BlockMeterMax;
        ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val13, dest);
        global::BravoNor.Engine.Components.SuperBlockTable val14 = value.SuperBlockTable;
        // SuperBlockTable is the only nested message here, and it uses the same StartSubItem and
        // EndSubItem bracket as the other nested fields.
        if (val14 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoWriter.StartSubItem(val14, dest); Write(val14, dest); ProtoBuf.ProtoWriter.EndSubItem(token0, dest); }
        // Field 16 is written after field 15, which keeps the output in ascending field-number
        // order.
        bool val15 = value.CreateAllCardsInDeck;
        ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(val15, dest);
    }
    /// <summary>
    /// Decodes PlayerParameters. Numbers and booleans are assigned directly, the Faction value is
    /// checked against the three known enum values, and field 15 merges into any existing
    /// SuperBlockTable.
    /// </summary>
    static global::BravoNor.Engine.Utilities.PlayerParameters Read(global::BravoNor.Engine.Utilities.PlayerParameters value, ProtoBuf.ProtoReader source)
    {
        // val0 lives outside the loop and starts at FactionType's default. It is only used after a
        // valid value has been assigned to it, and Faction is left untouched when field 1 is
        // missing.
        global::BravoNor.Engine.FactionType val0 = default(global::BravoNor.Engine.FactionType);
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber)
        {
            case 1:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val1;
                val1 = source.ReadInt32();
                // Only 0, 1 and 2 map to FactionType. A wire value of 3, for example, goes to
                // ThrowEnumException, so an unknown faction fails the decode instead of being
                // stored.
                switch (val1) {
                    case 0:
                    case 1:
                    case 2:
                        val0 = (global::BravoNor.Engine.FactionType)val1;
                        break;
                    default:
                        source.ThrowEnumException(typeof(global::BravoNor.Engine.FactionType), val1);
                        break;
                }
                // If field 1 appears more than once, this runs each time and the last valid
                // faction read wins.
                value.Faction = val0;
                break;
            case 2:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val2;
                val2 = source.ReadInt32();
                // The integer fields from here through 14 overwrite their property on each
                // occurrence, with no range check, so a zero or negative value is stored as it
                // arrives.
                value.MinimumDeckSize = val2;
                break;
            case 3:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val3;
                val3 = source.ReadInt32();
                value.InitialCardsToDrawFromDeck = val3;
                break;
            case 4:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val4;
                val4 = source.ReadInt32();
                value.InitialCardsToDrawFromSuperpowerPool = val4;
                break;
            case 5:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val5;
                val5 = source.ReadInt32();
                value.NumCardsToDrawPerTurn = val5;
                break;
            case 6:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val6;
                val6 = source.ReadInt32();
                value.InitialSunCount = val6;
                break;
            case 7:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                bool val7;
                // Boolean fields 7 to 9 and 16 are read with ReadBoolean and assigned directly,
                // with the same last-one-wins rule.
                val7 = source.ReadBoolean();
                value.ShuffleDeckAtStartOfGame = val7;
                break;
            case 8:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                bool val8;
                val8 = source.ReadBoolean();
                value.ShuffleSuperpowerPoolAtStartOfGame = val8;
                break;
            case 9:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                bool val9;
                val9 = source.ReadBoolean();
                value.MulliganAtStartOfGame = val9;
                break;
            case 10:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val10;
                val10 = source.ReadInt32();
                value.MaxHandSize = val10;
                break;
            case 11:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val11;
                val11 = source.ReadInt32();
                value.InitialHealth = val11;
                break;
            case 12:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val12;
                val12 = source.ReadInt32();
                value.SuperBlockChance = val12;
                break;
            case 13:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val13;
                val13 = source.ReadInt32();
                value.SuperBlockHealthThreshold = val13;
                break;
            case 14:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                int val14;
                val14 = source.ReadInt32();
                value.BlockMeterMax = val14;
                break;
            case 15:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                var val15 = value.SuperBlockTable;
                ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoReader.StartSubItem(source);
                // The existing SuperBlockTable is handed to its Read overload and merged, and the
                // sub-item token bounds that read to the table's length prefix.
                val15 = Read(val15, source); ProtoBuf.ProtoReader.EndSubItem(token0, source);
                global::BravoNor.Engine.Components.SuperBlockTable val16 = val15;
                // A non-null result replaces the property. Because the Read was given the current
                // table, this is normally the same merged object.
                if (val16 != null) { value.SuperBlockTable = val16; }
                break;
            case 16:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                bool val17;
                val17 = source.ReadBoolean();
                value.CreateAllCardsInDeck = val17;
                break;
            default:
                if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                source.SkipField();
                break;
        } }
        // As in every Read here, a message with no fields yields a new PlayerParameters built by
        // its constructor.
        if (value == null) { value = new global::BravoNor.Engine.Utilities.PlayerParameters(); ProtoBuf.ProtoReader.NoteObject(value, source); }  return value;
    }
    /// <summary>
    /// Encodes JoinRequestDto. Its only content is SelectionData, written as nested field 1 and
    /// left out when null.
    /// </summary>
    static void Write(global::BravoNor.Engine.Dtos.JoinRequestDto value, ProtoBuf.ProtoWriter dest)
    {
        if ((((object)value).GetType() != typeof(global
            ::BravoNor.Engine.Dtos.JoinRequestDto)))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Dtos.JoinRequestDto
            ), ((object)value).GetType());
        global::BravoNor.Engine.Dtos.PlayerSelectionData val0 = value.SelectionData;
        if (val0 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest); ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoWriter.StartSubItem(val0, dest); Write(val0, dest); ProtoBuf.ProtoWriter.EndSubItem(token0, dest); }
    }
    /// <summary>
    /// Decodes JoinRequestDto. SelectionData is merged through the PlayerSelectionData Read
    /// overload, and other fields are skipped.
    /// </summary>
    static global::BravoNor.Engine.Dtos.JoinRequestDto Read(global::BravoNor.Engine.Dtos.JoinRequestDto value, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber)
        {
            case 1:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.JoinRequestDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                var val0 = value.SelectionData;
                ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoReader.StartSubItem(source);
                // EndSubItem follows the nested Read so that the outer loop resumes at the byte
                // after the selection data.
                val0 = Read(val0, source); ProtoBuf.ProtoReader.EndSubItem(token0, source);
                global::BravoNor.Engine.Dtos.PlayerSelectionData val1 = val0;
                if (val1 != null) { value.SelectionData = val1; }
                break;
            default:
                if (value == null) { value = new global::BravoNor.Engine.Dtos.JoinRequestDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                source.SkipField();
                break;
        } }
        // An empty join request returns a new instance with SelectionData left as the constructor
        // set it.
        if (value == null) { value = new global::BravoNor.Engine.Dtos.JoinRequestDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }  return value;
    }
}
