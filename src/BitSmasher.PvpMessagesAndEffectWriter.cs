/*
 * Serializes and deserializes several engine message types in protocol-buffer wire format through
 * protobuf-net's ProtoWriter and ProtoReader, as overloads of Write and Read on a TypeModel
 * subclass. Each Write emits fields in ascending field-number order, leaving out null references
 * but always emitting value-type fields. Each Read loops over field headers, creates the target
 * instance on demand, merges values into it and skips unknown fields. Nested messages and
 * collection entries are framed with StartSubItem/EndSubItem token pairs and handed to the
 * matching overload, so JoinResponseDto pulls in PlayerSelectionData, and Effect writes its
 * subtype payload before its own fields.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

#pragma warning disable CS1591, CS0612, CS3021

public sealed partial class BitSmasher : TypeModel
{
    /// <summary>
    /// Writes a JoinResponseDto as fields 1 to 4. The Ticket string and the nested opponent data
    /// are optional, while both wait times are written on every call, including when they are zero.
    /// </summary>
    private static void Write(BravoNor.Engine.Dtos.JoinResponseDto obj, ProtoWriter dest)
    {
        // Only the exact JoinResponseDto type is accepted; an instance of a derived class is
        // passed to ThrowUnexpectedSubtype before any field is written.
        if (obj.GetType() != typeof(BravoNor.Engine.Dtos.JoinResponseDto))
        ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Dtos.JoinResponseDto), obj.GetType());
        
        string s_Ticket = obj.Ticket;
        // A null Ticket produces no field 1 at all, so a reader keeps its own Ticket value; an
        // empty string is still written as a zero-length field.
        if (s_Ticket != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(s_Ticket, dest);
        }
        
        long sValue_EstimatedWaitTimeInSeconds = obj.EstimatedWaitTimeInSeconds;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        // Written as a signed 64-bit varint, so a small positive count like 30 costs one byte
        // while any negative value takes the full ten bytes.
        ProtoWriter.WriteInt64(sValue_EstimatedWaitTimeInSeconds, dest);
        
        long sValue_OtherEstimatedWaitTimeInSeconds = obj.OtherEstimatedWaitTimeInSeconds;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt64(sValue_OtherEstimatedWaitTimeInSeconds, dest);
        
        BravoNor.Engine.Dtos.PlayerSelectionData obj_OpponentSelectionData = obj.OpponentSelectionData;
        if (obj_OpponentSelectionData != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            // Opens a length-delimited sub-item for field 4; EndSubItem must be called with this
            // same token after the nested Write so that exactly the PlayerSelectionData fields are
            // enclosed.
            SubItemToken token_OpponentSelectionData = ProtoWriter.StartSubItem(obj_OpponentSelectionData, dest);
            Write(obj_OpponentSelectionData, dest);
            ProtoWriter.EndSubItem(token_OpponentSelectionData, dest);
        }
        
    }

    /// <summary>
    /// Reads fields into obj, or into a new JoinResponseDto when obj is null, until ReadFieldHeader
    /// reports no further field for this message or sub-item; the returned instance is never null.
    /// </summary>
    private static BravoNor.Engine.Dtos.JoinResponseDto Read(BravoNor.Engine.Dtos.JoinResponseDto obj, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
            case 1:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.JoinResponseDto();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our string
                string sValue_Ticket = source.ReadString();
                // A null read result does not clear an existing Ticket; only a string actually
                // read overwrites it.
                if (sValue_Ticket != null)
                {
                    obj.Ticket = sValue_Ticket;
                }
                continue;
            case 2:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.JoinResponseDto();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our long
                long intValue_EstimatedWaitTimeInSeconds = source.ReadInt64();
                obj.EstimatedWaitTimeInSeconds = intValue_EstimatedWaitTimeInSeconds;
                continue;
            case 3:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.JoinResponseDto();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our long
                long intValue_OtherEstimatedWaitTimeInSeconds = source.ReadInt64();
                obj.OtherEstimatedWaitTimeInSeconds = intValue_OtherEstimatedWaitTimeInSeconds;
                continue;
            case 4:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.JoinResponseDto();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our item by reference
                BravoNor.Engine.Dtos.PlayerSelectionData oldReferenceValue_OpponentSelectionData = obj.OpponentSelectionData;
                // StartSubItem consumes the length prefix of field 4 and limits the nested Read to
                // that many bytes; EndSubItem must follow with the same token to restore the outer
                // limit.
                SubItemToken token_prop_5 = ProtoReader.StartSubItem(source);
                BravoNor.Engine.Dtos.PlayerSelectionData referenceValue_OpponentSelectionData = Read(oldReferenceValue_OpponentSelectionData, source);
                ProtoReader.EndSubItem(token_prop_5, source);
                BravoNor.Engine.Dtos.PlayerSelectionData sValue_OpponentSelectionData = referenceValue_OpponentSelectionData;
                if (sValue_OpponentSelectionData != null)
                {
                    obj.OpponentSelectionData = sValue_OpponentSelectionData;
                }
                continue;
            }

            // If obj not defined at this point, create it
            if (obj is null)
            {
                var newObject = new BravoNor.Engine.Dtos.JoinResponseDto();
                ProtoReader.NoteObject(newObject, source);
                obj = newObject;
            }
            // Unknown field: skip it and move to the next one
            source.SkipField();
        }
        // Finally, return our deserialized object
        if (obj is null)
        {
            var newObject = new BravoNor.Engine.Dtos.JoinResponseDto();
            ProtoReader.NoteObject(newObject, source);
            obj = newObject;
        }
        return obj;
    }

    /// <summary>
    /// Writes PlayerSelectionData as fields 1 to 10 in order. String fields are left out when null,
    /// while Faction, TrackingSamplingKey, IsTracked and HeroLevel are always written.
    /// </summary>
    private static void Write(BravoNor.Engine.Dtos.PlayerSelectionData obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(BravoNor.Engine.Dtos.PlayerSelectionData))
        ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Dtos.PlayerSelectionData), obj.GetType());
        
        string s_PlayerId = obj.PlayerId;
        if (s_PlayerId != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(s_PlayerId, dest);
        }
        
        string s_DeckId = obj.DeckId;
        if (s_DeckId != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(s_DeckId, dest);
        }
        
        string s_HeroId = obj.HeroId;
        if (s_HeroId != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(s_HeroId, dest);
        }
        
        BravoNor.Engine.FactionType enumValue_Faction = obj.Faction;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        // Faction is mapped value by value rather than cast: Plants is written as 0, Zombies as 1
        // and All as 2. Any other FactionType value goes to ThrowEnumException after the field 4
        // header has already been written.
        switch (enumValue_Faction) // Since this property is an enum, we write the int matching each value
        {
        case BravoNor.Engine.FactionType.Plants:
            ProtoWriter.WriteInt32(0, dest);
            break;
        case BravoNor.Engine.FactionType.Zombies:
            ProtoWriter.WriteInt32(1, dest);
            break;
        case BravoNor.Engine.FactionType.All:
            ProtoWriter.WriteInt32(2, dest);
            break;
        default:
            ProtoWriter.ThrowEnumException(dest, enumValue_Faction);
            break;
        }
        
        string s_HeroAssetId = obj.HeroAssetId;
        if (s_HeroAssetId != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(s_HeroAssetId, dest);
        }
        
        Dictionary<string, Dictionary<int, int>> obj_Deck = obj.Deck;
        // Each dictionary entry becomes its own field-6 sub-item, so a deck with three keys
        // produces three consecutive field-6 records. A null Deck and an empty Deck both write
        // nothing.
        if (obj_Deck != null)
        {
            foreach (var item_Deck in obj_Deck)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                // Each entry is framed with a null object passed to StartSubItem and is written by
                // the KeyValuePair overload of Write.
                SubItemToken token_Deck = ProtoWriter.StartSubItem(null, dest);
                Write(item_Deck, dest);
                ProtoWriter.EndSubItem(token_Deck, dest);
            }
        }
        
        string s_PlayerName = obj.PlayerName;
        if (s_PlayerName != null)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            ProtoWriter.WriteString(s_PlayerName, dest);
        }
        
        double sValue_TrackingSamplingKey = obj.TrackingSamplingKey;
        // The double is stored as 8 raw bytes (Fixed64 wire type) rather than as a varint, so its
        // exact bit pattern is kept.
        ProtoWriter.WriteFieldHeader(8, WireType.Fixed64, dest);
        ProtoWriter.WriteDouble(sValue_TrackingSamplingKey, dest);
        
        bool sValue_IsTracked = obj.IsTracked;
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(sValue_IsTracked, dest);
        
        int sValue_HeroLevel = obj.HeroLevel;
        ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
        ProtoWriter.WriteInt32(sValue_HeroLevel, dest);
        
    }

    /// <summary>
    /// Mirrors the PlayerSelectionData writer: reads fields 1 to 10 into obj or a newly created
    /// instance and always returns a non-null object.
    /// </summary>
    private static BravoNor.Engine.Dtos.PlayerSelectionData Read(BravoNor.Engine.Dtos.PlayerSelectionData obj, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
            case 1:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our string
                string sValue_PlayerId = source.ReadString();
                if (sValue_PlayerId != null)
                {
                    obj.PlayerId = sValue_PlayerId;
                }
                continue;
            case 2:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our string
                string sValue_DeckId = source.ReadString();
                if (sValue_DeckId != null)
                {
                    obj.DeckId = sValue_DeckId;
                }
                continue;
            case 3:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our string
                string sValue_HeroId = source.ReadString();
                if (sValue_HeroId != null)
                {
                    obj.HeroId = sValue_HeroId;
                }
                continue;
            case 4:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our int32
                int intValue_Faction = source.ReadInt32();
                // Every accepted number replaces this default, so a stored 1 becomes Zombies,
                // while a 7 is passed with its raw number to ThrowEnumException.
                BravoNor.Engine.FactionType enumValue_Faction = default(BravoNor.Engine.FactionType);
                switch (intValue_Faction) // Since this property is an enum, we cast our int to the corresponding enum
                {
                case 0:
                    enumValue_Faction = BravoNor.Engine.FactionType.Plants;
                    break;
                case 1:
                    enumValue_Faction = BravoNor.Engine.FactionType.Zombies;
                    break;
                case 2:
                    enumValue_Faction = BravoNor.Engine.FactionType.All;
                    break;
                default: // If for any reason the value is not parseable, we consider it invalid
                    source.ThrowEnumException(typeof(BravoNor.Engine.FactionType), intValue_Faction);
                    break;
                }
                obj.Faction = enumValue_Faction;
                continue;
            case 5:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our string
                string sValue_HeroAssetId = source.ReadString();
                if (sValue_HeroAssetId != null)
                {
                    obj.HeroAssetId = sValue_HeroAssetId;
                }
                continue;
            case 6:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our collection
                var obj_Deck = obj.Deck;
                var obj_Deck_ = obj_Deck ?? new Dictionary<string, Dictionary<int, int>>();
                // Remembers field 6 so the loop below can keep consuming directly following
                // field-6 entries without going back through the outer switch.
                var obj_Deck_FieldNumber = source.FieldNumber;
                
                do
                {
                    var item_Deck = default(KeyValuePair<string, Dictionary<int, int>>);
                    SubItemToken token_Deck = ProtoReader.StartSubItem(source);
                    // Each entry is read into a default KeyValuePair (null key and value) by the
                    // KeyValuePair overload of Read, inside its own length-limited sub-item.
                    KeyValuePair<string, Dictionary<int, int>> result_Deck = Read(item_Deck, source);
                    ProtoReader.EndSubItem(token_Deck, source);
                    ((ICollection<KeyValuePair<string, Dictionary<int, int>>>)obj_Deck_).Add(result_Deck);
                } while (source.TryReadFieldHeader(obj_Deck_FieldNumber));
                
                // A reused dictionary has already been filled in place and needs no reassignment,
                // so the result becomes null; only a newly created dictionary is stored on obj.
                obj_Deck = obj_Deck == obj_Deck_ ? null : obj_Deck_;
                if (obj_Deck != null)
                {
                    obj.Deck = obj_Deck;
                }
                continue;
            case 7:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our string
                string sValue_PlayerName = source.ReadString();
                if (sValue_PlayerName != null)
                {
                    obj.PlayerName = sValue_PlayerName;
                }
                continue;
            case 8:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our double
                double floatValue_TrackingSamplingKey = source.ReadDouble();
                obj.TrackingSamplingKey = floatValue_TrackingSamplingKey;
                continue;
            case 9:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our bool
                bool boolValue_IsTracked = source.ReadBoolean();
                obj.IsTracked = boolValue_IsTracked;
                continue;
            case 10:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our int32
                int intValue_HeroLevel = source.ReadInt32();
                obj.HeroLevel = intValue_HeroLevel;
                continue;
            }

            // If obj not defined at this point, create it
            if (obj is null)
            {
                var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
                ProtoReader.NoteObject(newObject, source);
                obj = newObject;
            }
            // Unknown field: skip it and move to the next one
            source.SkipField();
        }
        // Finally, return our deserialized object
        if (obj is null)
        {
            var newObject = new BravoNor.Engine.Dtos.PlayerSelectionData();
            ProtoReader.NoteObject(newObject, source);
            obj = newObject;
        }
        return obj;
    }

    /// <summary>
    /// Writes the envelope's Type and DataType strings as fields 1 and 2 and its raw Data bytes as
    /// field 3. Each is left out when null, so an envelope with all three null serializes to zero
    /// bytes.
    /// </summary>
    private static void Write(BravoNor.Engine.Dtos.PvpEnvelopeMessage obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(BravoNor.Engine.Dtos.PvpEnvelopeMessage))
        ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Dtos.PvpEnvelopeMessage), obj.GetType());
        
        string s_Type = obj.Type;
        if (s_Type != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(s_Type, dest);
        }
        
        string s_DataType = obj.DataType;
        if (s_DataType != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(s_DataType, dest);
        }
        
        byte[] s_Data = obj.Data;
        if (s_Data != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            // The byte array is written length-prefixed as it is, with no nested message framing.
            ProtoWriter.WriteBytes(s_Data, dest);
        }
        
    }

    /// <summary>
    /// Reads an envelope into obj or a new instance; the Data payload stays opaque bytes here and
    /// is not decoded.
    /// </summary>
    private static BravoNor.Engine.Dtos.PvpEnvelopeMessage Read(BravoNor.Engine.Dtos.PvpEnvelopeMessage obj, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
            case 1:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PvpEnvelopeMessage();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our string
                string sValue_Type = source.ReadString();
                if (sValue_Type != null)
                {
                    obj.Type = sValue_Type;
                }
                continue;
            case 2:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PvpEnvelopeMessage();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our string
                string sValue_DataType = source.ReadString();
                if (sValue_DataType != null)
                {
                    obj.DataType = sValue_DataType;
                }
                continue;
            case 3:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.PvpEnvelopeMessage();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our byte[]
                byte[] sValue_Data = ProtoReader.AppendBytes(obj.Data, source);
                if (sValue_Data != null)
                {
                    obj.Data = sValue_Data;
                }
                continue;
            }

            // If obj not defined at this point, create it
            if (obj is null)
            {
                var newObject = new BravoNor.Engine.Dtos.PvpEnvelopeMessage();
                ProtoReader.NoteObject(newObject, source);
                obj = newObject;
            }
            // Unknown field: skip it and move to the next one
            source.SkipField();
        }
        // Finally, return our deserialized object
        if (obj is null)
        {
            var newObject = new BravoNor.Engine.Dtos.PvpEnvelopeMessage();
            ProtoReader.NoteObject(newObject, source);
            obj = newObject;
        }
        return obj;
    }

    /// <summary>
    /// Writes the purchase request's Sku as field 1, or nothing when Sku is null.
    /// </summary>
    private static void Write(BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto))
        ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto), obj.GetType());
        
        string s_Sku = obj.Sku;
        if (s_Sku != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(s_Sku, dest);
        }
        
    }

    /// <summary>
    /// Reads the Sku into obj or a new instance. Other field numbers are skipped, and a null read
    /// result leaves an existing Sku unchanged.
    /// </summary>
    private static BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto Read(BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto obj, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
            case 1:
                // Check if the object is defined, create it otherwise
                if (obj is null)
                {
                    var newObject = new BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto();
                    ProtoReader.NoteObject(newObject, source);
                    obj = newObject;
                }
                // Read our string
                string sValue_Sku = source.ReadString();
                if (sValue_Sku != null)
                {
                    obj.Sku = sValue_Sku;
                }
                continue;
            }

            // If obj not defined at this point, create it
            if (obj is null)
            {
                var newObject = new BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto();
                ProtoReader.NoteObject(newObject, source);
                obj = newObject;
            }
            // Unknown field: skip it and move to the next one
            source.SkipField();
        }
        // Finally, return our deserialized object
        if (obj is null)
        {
            var newObject = new BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto();
            ProtoReader.NoteObject(newObject, source);
            obj = newObject;
        }
        return obj;
    }

    /// <summary>
    /// Writes DeckResponseDto without a subtype check. Id goes to field 1 when non-null, and each
    /// card number becomes its own unpacked field-2 varint, so cards [3, 5] produce two field-2
    /// records in list order.
    /// </summary>
    private static void Write(BravoNor.Engine.Dtos.DeckResponseDto obj, ProtoWriter dest)
    {
        string s_Id = obj.Id;
        if (s_Id != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(s_Id, dest);
        }
        
        List<int> r_Cards = obj.Cards;
        if (r_Cards != null)
        {
            foreach (int item_Cards in r_Cards)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item_Cards, dest);
            }
        }
        
    }

    /// <summary>
    /// Unlike the other readers, this one never creates an instance. obj must be non-null whenever
    /// field 1 or 2 is present, and a message with neither returns obj exactly as passed, including
    /// null.
    /// </summary>
    private static BravoNor.Engine.Dtos.DeckResponseDto Read(BravoNor.Engine.Dtos.DeckResponseDto obj, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
            case 1:
                // Read our string
                string sValue_Id = source.ReadString();
                if (sValue_Id != null)
                {
                    obj.Id = sValue_Id;
                }
                continue;
            case 2:
                // Read our collection
                List<int> r_Cards = obj.Cards;
                var r_Cards_ = r_Cards ?? new List<int>();
                // A length-delimited field 2 is a packed block: the sub-item limits reading to its
                // length and HasSubValue keeps pulling varints until it is used up, so one record
                // can carry many cards.
                if (source.WireType == WireType.String)
                {
                    SubItemToken token_r_Cards = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source))
                    {
                        r_Cards_.Add(source.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token_r_Cards, source);
                }
                else
                {
                    // Otherwise each card arrived as its own varint field. Consecutive field-2
                    // records are consumed in this do-while, and ones that are not adjacent
                    // re-enter this case and append to the list already stored on obj.
                    int r_Cards_FieldNumber = source.FieldNumber;
                    
                    do
                    {
                        r_Cards_.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(r_Cards_FieldNumber));
                }
                // An existing list was appended to in place, so only a newly created list needs
                // assigning; cards are always appended and never replace what obj.Cards held.
                r_Cards = r_Cards == r_Cards_ ? null : r_Cards_;
                if (r_Cards != null)
                {
                    obj.Cards = r_Cards;
                }
                continue;
            }

            // Unknown field: skip it and move to the next one
            source.SkipField();
        }
        return obj;
    }

    /// <summary>
    /// Writes an Effect in two parts: first a nested payload for a known subtype, then the base
    /// Effect fields 5 to 15 at the outer level, so subtype data and shared data sit side by side
    /// in one message.
    /// </summary>
    private static void Write(BravoNor.Engine.Effect obj, ProtoWriter dest)
    {
        // The checks run in this order and the first match wins: NonBlockingEffect goes to field
        // 1, BlockingEffect to 2, UnresolvableBlockingEffect to 3 and NullEffect to 4, each in its
        // own sub-item written by that type's overload.
        if (obj is BravoNor.Engine.NonBlockingEffect asObj_NonBlockingEffect)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            var token = ProtoWriter.StartSubItem(null, dest);
            Write(asObj_NonBlockingEffect, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        else if (obj is BravoNor.Engine.BlockingEffect asObj_BlockingEffect)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            var token = ProtoWriter.StartSubItem(null, dest);
            Write(asObj_BlockingEffect, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        else if (obj is BravoNor.Engine.UnresolvableBlockingEffect asObj_UnresolvableBlockingEffect)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            var token = ProtoWriter.StartSubItem(null, dest);
            Write(asObj_UnresolvableBlockingEffect, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        else if (obj is BravoNor.Engine.Effects.NullEffect asObj_NullEffect)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            var token = ProtoWriter.StartSubItem(null, dest);
            Write(asObj_NullEffect, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        else if (obj.GetType() != typeof(BravoNor.Engine.Effect))
        ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Effect), obj.GetType());
        
        BravoNor.Engine.EffectData obj_Data = obj.Data;
        if (obj_Data != null)
        {
            // EffectData is enumerated directly, and each item is written as a separate field-5
            // sub-item by the overload for its element type; a null Data writes no field 5.
            BravoNor.Engine.EffectData dict_Data = obj_Data;
            foreach (var item_Data in dict_Data)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                SubItemToken token_Data = ProtoWriter.StartSubItem(null, dest);
                Write(item_Data, dest);
                ProtoWriter.EndSubItem(token_Data, dest);
            }
        }
        
        BravoNor.Engine.EffectContext obj_Context = obj.Context;
        if (obj_Context != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            // Context goes into field 6 as one nested message; unlike the collection entries, the
            // Context instance itself is passed to StartSubItem.
            SubItemToken token_Context = ProtoWriter.StartSubItem(obj_Context, dest);
            Write(obj_Context, dest);
            ProtoWriter.EndSubItem(token_Context, dest);
        }
        
        // The integers in fields 7 to 14 and the flag in field 15 are written on every call, so a
        // zero identifier still costs a header and one byte.
        int sValue_PlayerId = obj.PlayerId;
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        ProtoWriter.WriteInt32(sValue_PlayerId, dest);
        
        int sValue_SourceId = obj.SourceId;
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
        ProtoWriter.WriteInt32(sValue_SourceId, dest);
        
        int sValue_TargetId = obj.TargetId;
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
        ProtoWriter.WriteInt32(sValue_TargetId, dest);
        
        int sValue_EffectEntityId = obj.EffectEntityId;
        ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
        ProtoWriter.WriteInt32(sValue_EffectEntityId, dest);
        
        int sValue_SecondaryTargetId = obj.SecondaryTargetId;
        ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
        ProtoWriter.WriteInt32(sValue_SecondaryTargetId, dest);
        
        int sValue_AdditionalTargetSourceId = obj.AdditionalTargetSourceId;
        ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
        ProtoWriter.WriteInt32(sValue_AdditionalTargetSourceId, dest);
        
        int sValue_EffectGroupId = obj.EffectGroupId;
        ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
        ProtoWriter.WriteInt32(sValue_EffectGroupId, dest);
        
        int sValue_SortingIndex = obj.SortingIndex;
        ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
        ProtoWriter.WriteInt32(sValue_SortingIndex, dest);
        
        bool sValue_RequiresTargetValidation = obj.RequiresTargetValidation;
        ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(sValue_RequiresTargetValidation, dest);
        
    }
}
