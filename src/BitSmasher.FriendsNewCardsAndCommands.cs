public sealed partial class BitSmasher: global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Serializes an IdentityReconciliationHistory as a protobuf message with one field, number 1,
    /// repeated once per entry of Selections. Each entry is a length-delimited sub-message whose
    /// body comes from the matching Write overload. A null Selections and an empty one both write
    /// nothing, so a reader cannot tell the two apart.
    /// </summary>
    private static void Write(global::BravoNor.Engine.IdentityReconciliationHistory obj, global::ProtoBuf.ProtoWriter dest)
    {
        // The type must match exactly. A derived instance could carry fields this method does not
        // know, so it throws rather than write a partial message.
        if(obj.GetType() != typeof(global::BravoNor.Engine.IdentityReconciliationHistory))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.IdentityReconciliationHistory), obj.GetType());
        var tmp0 = obj.Selections;
        if(tmp0 != null)
        {
            var tmp1 = tmp0;
            foreach (var tmp2 in tmp1)
            {
                // write message header
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                // StartSubItem reserves the length prefix for the nested message, and EndSubItem
                // fills it in after Write has emitted the body. The element is passed in so the
                // writer can track that instance while it is nested. Field 1 with wire type String
                // gives the tag byte (1 << 3) | 2 = 0x0A before each entry.
                var tmp3 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp2, dest);
                Write(tmp2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp3, dest);
            }
        }
    }
    /// <summary>
    /// Reads fields until ReadFieldHeader returns zero, which marks the end of the current message
    /// or sub-item. When obj is null, the instance is created on the first field seen; otherwise
    /// values are merged into the object the caller passed.
    /// </summary>
    private static global::BravoNor.Engine.IdentityReconciliationHistory Read(global::BravoNor.Engine.IdentityReconciliationHistory obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                    // NoteObject registers the new instance with the reader straight after
                    // construction, before any nested content is read into it.
                    if(obj == null) { obj = new global::BravoNor.Engine.IdentityReconciliationHistory(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // The original reference is kept in a second variable so the code can later
                    // tell whether a new list had to be created here.
                    var tmp0__item0__p = obj.Selections;
                    var tmp1__item0__p = tmp0__item0__p;
                    if(tmp0__item0__p == null) tmp0__item0__p = new global::System.Collections.Generic.List<global::BravoNor.Engine.IdentityReconciliationSelections>();
                    {
                        // The do/while reads every consecutive field-1 entry in one pass, because
                        // TryReadFieldHeader consumes the next header only when it has this same
                        // number. A field-1 entry that appears later, after some other field,
                        // re-enters this case and is appended to the same list rather than
                        // replacing it.
                        int tmp0__fieldNumber = source.FieldNumber;
                        do
                        {
                            var tmp0__item = tmp0__item0__p;
                            var tmp1__item = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each element starts from default, so the Selections overload builds
                            // a new object for each entry instead of reusing one.
                            var tmp2__item = Read(default(global::BravoNor.Engine.IdentityReconciliationSelections), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp1__item, source);
                            tmp0__item.Add(tmp2__item);
                        }
                        while (source.TryReadFieldHeader(tmp0__fieldNumber));
                    }
                    // The property is assigned only when a list was created here. An existing list
                    // was filled in place and needs no assignment.
                    if((object)tmp1__item0__p != (object)tmp0__item0__p) obj.Selections = tmp0__item0__p;
                    continue;
                default:
                    break;
            }
            // Unknown field numbers leave the switch and reach this point. The object is still
            // created, so a message that holds only unknown fields still yields an instance.
            // SkipField then discards the payload according to its wire type.
            if (obj == null) { obj = new global::BravoNor.Engine.IdentityReconciliationHistory(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
            source.SkipField();
        }
        // A message with no fields at all still returns a new instance, never null.
        if (obj == null) { obj = new global::BravoNor.Engine.IdentityReconciliationHistory(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// Writes the single boolean as field 1 with wire type Variant. It is written even when false,
    /// so true encodes as 0x08 0x01 and false as 0x08 0x00.
    /// </summary>
    private static void Write(global::BravoNor.Engine.FriendInformation obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(global::BravoNor.Engine.FriendInformation))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.FriendInformation), obj.GetType());
        {
            // write header
            var tmp0 = obj.IsCoppaCompliant;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(tmp0, dest);
        }
    }
    /// <summary>
    /// Field 1 sets IsCoppaCompliant. Every other field is skipped, and an empty stream still
    /// yields a new instance. A repeated field 1 simply overwrites the value, so the last one read
    /// wins.
    /// </summary>
    private static global::BravoNor.Engine.FriendInformation Read(global::BravoNor.Engine.FriendInformation obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                    if(obj == null) { obj = new global::BravoNor.Engine.FriendInformation(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp0 = source.ReadBoolean();
                    obj.IsCoppaCompliant = tmp0;
                    continue;
                default:
                    break;
            }
            if (obj == null) { obj = new global::BravoNor.Engine.FriendInformation(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
            source.SkipField();
        }
        if (obj == null) { obj = new global::BravoNor.Engine.FriendInformation(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// Writes the FriendInfo dictionary as repeated field 1, one length-delimited sub-message per
    /// key/value pair, in the dictionary's enumeration order. The body of each pair comes from the
    /// KeyValuePair Write overload.
    /// </summary>
    private static void Write(global::BravoNor.Engine.FriendsInformationCache obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(global::BravoNor.Engine.FriendsInformationCache))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.FriendsInformationCache), obj.GetType());
        var tmp0 = obj.FriendInfo;
        if(tmp0 != null)
        {
            var tmp1 = tmp0;
            foreach (var tmp2 in tmp1)
            {
                // write message header
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                // Passes null instead of the entry, because a KeyValuePair is a struct and not a
                // reference instance that could be tracked.
                var tmp3 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(tmp2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp3, dest);
            }
        }
    }
    /// <summary>
    /// Rebuilds FriendInfo by reading each field-1 sub-message as a KeyValuePair and adding it,
    /// either to the caller's dictionary or to a new one.
    /// </summary>
    private static global::BravoNor.Engine.FriendsInformationCache Read(global::BravoNor.Engine.FriendsInformationCache obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                    if(obj == null) { obj = new global::BravoNor.Engine.FriendsInformationCache(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp0__item0__p = obj.FriendInfo;
                    var tmp1__item0__p = tmp0__item0__p;
                    if(tmp0__item0__p == null) tmp0__item0__p = new global::System.Collections.Generic.Dictionary<string, global::BravoNor.Engine.FriendInformation>();
                    {
                        int tmp0__fieldNumber = source.FieldNumber;
                        do
                        {
                            // Adding through ICollection<KeyValuePair> uses the dictionary's Add,
                            // which throws when the key is already present. A stream that carries
                            // the same key twice fails here, and so does a merge into a dictionary
                            // that already holds that key. Neither case overwrites the existing
                            // value.
                            global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.FriendInformation>> tmp0__item = tmp0__item0__p;
                            var tmp1__item = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var tmp2__item = Read(default(global::System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.FriendInformation>), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp1__item, source);
                            tmp0__item.Add(tmp2__item);
                        }
                        while (source.TryReadFieldHeader(tmp0__fieldNumber));
                    }
                    // A new dictionary is assigned only when FriendInfo was null to begin with. An
                    // existing one was filled in place.
                    if((object)tmp1__item0__p != (object)tmp0__item0__p) obj.FriendInfo = tmp0__item0__p;
                    continue;
                default:
                    break;
            }
            if (obj == null) { obj = new global::BravoNor.Engine.FriendsInformationCache(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
            source.SkipField();
        }
        if (obj == null) { obj = new global::BravoNor.Engine.FriendsInformationCache(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// Writes IsBrandNew as field 1 and NewCopies as field 2. Both are varints and both are always
    /// written. NewCopies = 3 encodes as 0x10 0x03. A negative count, written through WriteInt32,
    /// becomes a ten-byte sign-extended varint.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Data.NewCardData obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(global::BravoNor.Engine.Data.NewCardData))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Data.NewCardData), obj.GetType());
        {
            // write header
            var tmp0 = obj.IsBrandNew;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(tmp0, dest);
        }
        {
            // write header
            var tmp0 = obj.NewCopies;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp0, dest);
        }
    }
    /// <summary>
    /// Unlike the types that hold collections, this one skips unknown fields inside the default
    /// case. The effect is the same, since the loop goes on reading after SkipField.
    /// </summary>
    private static global::BravoNor.Engine.Data.NewCardData Read(global::BravoNor.Engine.Data.NewCardData obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                    if(obj == null) { obj = new global::BravoNor.Engine.Data.NewCardData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp0 = source.ReadBoolean();
                    obj.IsBrandNew = tmp0;
                    continue;
                case 2:
                    if(obj == null) { obj = new global::BravoNor.Engine.Data.NewCardData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // ReadInt32 decodes the varint back to a 32-bit value, so the ten-byte form of
                    // a negative count reads back as the same negative number.
                    var tmp1 = source.ReadInt32();
                    obj.NewCopies = tmp1;
                    continue;
                default:
                    if(obj == null) { obj = new global::BravoNor.Engine.Data.NewCardData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new global::BravoNor.Engine.Data.NewCardData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// NewCardRecords maps strings to dictionaries keyed by int. Each outer entry is written as
    /// field 1, and the whole inner dictionary is serialized by the pair overload as part of that
    /// entry's sub-message.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Data.NewCardTracker obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(global::BravoNor.Engine.Data.NewCardTracker))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Data.NewCardTracker), obj.GetType());
        var tmp0 = obj.NewCardRecords;
        if(tmp0 != null)
        {
            var tmp1 = tmp0;
            foreach (var tmp2 in tmp1)
            {
                // write message header
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                // Null is passed for the same reason as in the FriendInfo writer: each entry is a
                // KeyValuePair struct.
                var tmp3 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(tmp2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp3, dest);
            }
        }
    }
    /// <summary>
    /// Reads each field-1 sub-message as a pair of a string and an inner dictionary, and adds it to
    /// NewCardRecords. A new outer dictionary is created only when the property is null.
    /// </summary>
    private static global::BravoNor.Engine.Data.NewCardTracker Read(global::BravoNor.Engine.Data.NewCardTracker obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                    if(obj == null) { obj = new global::BravoNor.Engine.Data.NewCardTracker(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp0__item0__p = obj.NewCardRecords;
                    var tmp1__item0__p = tmp0__item0__p;
                    if(tmp0__item0__p == null) tmp0__item0__p = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<int, global::BravoNor.Engine.Data.NewCardData>>();
                    {
                        int tmp0__fieldNumber = source.FieldNumber;
                        do
                        {
                            global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.Dictionary<int, global::BravoNor.Engine.Data.NewCardData>>> tmp0__item = tmp0__item0__p;
                            var tmp1__item = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var tmp2__item = Read(default(global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.Dictionary<int, global::BravoNor.Engine.Data.NewCardData>>), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp1__item, source);
                            // A repeated outer key throws from Dictionary.Add, so two entries for
                            // the same string are never combined into one inner dictionary.
                            tmp0__item.Add(tmp2__item);
                        }
                        while (source.TryReadFieldHeader(tmp0__fieldNumber));
                    }
                    if((object)tmp1__item0__p != (object)tmp0__item0__p) obj.NewCardRecords = tmp0__item0__p;
                    continue;
                default:
                    break;
            }
            if (obj == null) { obj = new global::BravoNor.Engine.Data.NewCardTracker(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
            source.SkipField();
        }
        if (obj == null) { obj = new global::BravoNor.Engine.Data.NewCardTracker(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// Writes a Play as fields 1 to 5 in order. CardId, PlayerId and OrderInTargetLocation are
    /// written on every call, including when they are zero, so even a default Play produces bytes.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Dtos.Play obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(global::BravoNor.Engine.Dtos.Play))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Dtos.Play), obj.GetType());
        {
            // write header
            var tmp0 = obj.CardId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp0, dest);
        }
        {
            // write header
            var tmp0 = obj.PlayerId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp0, dest);
        }
        // Targets is written unpacked, with a separate field-3 header (tag 0x18) before each int.
        // Targets [4, 7] therefore becomes 0x18 0x04 0x18 0x07. A null or empty list writes
        // nothing.
        var tmp1 = obj.Targets;
        if(tmp1 != null)
        {
            var tmp2 = tmp1;
            foreach (var tmp3 in tmp2)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp3, dest);
            }
        }
        {
            // write header
            var tmp0 = obj.OrderInTargetLocation;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp0, dest);
        }
        {
            // write header
            var tmp0 = obj.Type;
            // The enum is mapped member by member to fixed numbers, so the value on the wire
            // depends on this table and not on the enum's underlying value. Field 5 has tag 0x28,
            // so PlayCard is written as 0x28 0x03.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            switch(tmp0)
            {
                case global::BravoNor.Engine.Dtos.PlayType.None: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.EndMainPhase: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.EndSurprisePhase: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.PlayCard: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.Mulligan: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.EndMulligan: global::ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.SelectTarget: global::ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.SelectRandomTarget: global::ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.Concede: global::ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.StartGame: global::ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.ForceEndTurn: global::ProtoBuf.ProtoWriter.WriteInt32(10, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.KeepSuperBlock: global::ProtoBuf.ProtoWriter.WriteInt32(11, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.PlaySuperBlock: global::ProtoBuf.ProtoWriter.WriteInt32(12, dest); break;
                case global::BravoNor.Engine.Dtos.PlayType.HorribleFailure: global::ProtoBuf.ProtoWriter.WriteInt32(13, dest); break;
                // Any value that is not one of the 14 listed members, such as an arbitrary int
                // cast to PlayType, throws here instead of writing an unlisted number.
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp0); break;
            }
        }
    }
    private static global::BravoNor.Engine.Dtos.Play Read(global::BravoNor.Engine.Dtos.Play obj, global::ProtoBuf.ProtoReader source)
    {
        // Holds the decoded PlayType across loop iterations. It starts at the default value and is
        // only written when field 5 is read.
        global::BravoNor.Engine.Dtos.PlayType tmp7 = default(global::BravoNor.Engine.Dtos.PlayType);
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.Play(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp0 = source.ReadInt32();
                    obj.CardId = tmp0;
                    continue;
                case 2:
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.Play(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp1 = source.ReadInt32();
                    obj.PlayerId = tmp1;
                    continue;
                case 3:
                {
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.Play(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // Targets uses the same pattern as the other collections: keep the existing
                    // list, or create one when the property is null.
                    var tmp2__item0__p = obj.Targets;
                    var tmp3__item0__p = tmp2__item0__p;
                    if(tmp2__item0__p == null) tmp2__item0__p = new global::System.Collections.Generic.List<int>();
                    // Both encodings of repeated ints are accepted. A varint wire type means one
                    // value per field-3 header, and the do/while reads the consecutive run. Wire
                    // type String means a packed block: one length prefix followed by varints
                    // without headers. The Write overload above only produces the first form.
                    if (source.WireType != global::ProtoBuf.WireType.String)
                    {
                        var tmp2__fieldNumber = source.FieldNumber;
                        do
                        {
                            var tmp2__item = source.ReadInt32();
                            tmp2__item0__p.Add(tmp2__item);
                        }
                        while (source.TryReadFieldHeader(tmp2__fieldNumber));
                    }
                    else
                    {
                        var tmp2__token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // HasSubValue stays true while bytes remain inside the packed block.
                        // Packed [4, 7] arrives as 0x1A 0x02 0x04 0x07, and the loop reads 4 and
                        // then 7 before EndSubItem closes the block.
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        {
                            var tmp2__item = source.ReadInt32();
                            tmp2__item0__p.Add(tmp2__item);
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(tmp2__token, source);
                    }
                    if((object)tmp3__item0__p != (object)tmp2__item0__p) { }
                    continue;
                }
                case 4:
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.Play(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp8 = source.ReadInt32();
                    obj.OrderInTargetLocation = tmp8;
                    continue;
                case 5:
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.Play(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp9 = source.ReadInt32();
                    // This is the inverse of the table in Write: wire value 3 becomes PlayCard,
                    // and a number outside 0 to 13 throws through ThrowEnumException.
                    switch(tmp9)
                    {
                        case 0: tmp7 = global::BravoNor.Engine.Dtos.PlayType.None; break;
                        case 1: tmp7 = global::BravoNor.Engine.Dtos.PlayType.EndMainPhase; break;
                        case 2: tmp7 = global::BravoNor.Engine.Dtos.PlayType.EndSurprisePhase; break;
                        case 3: tmp7 = global::BravoNor.Engine.Dtos.PlayType.PlayCard; break;
                        case 4: tmp7 = global::BravoNor.Engine.Dtos.PlayType.Mulligan; break;
                        case 5: tmp7 = global::BravoNor.Engine.Dtos.PlayType.EndMulligan; break;
                        case 6: tmp7 = global::BravoNor.Engine.Dtos.PlayType.SelectTarget; break;
                        case 7: tmp7 = global::BravoNor.Engine.Dtos.PlayType.SelectRandomTarget; break;
                        case 8: tmp7 = global::BravoNor.Engine.Dtos.PlayType.Concede; break;
                        case 9: tmp7 = global::BravoNor.Engine.Dtos.PlayType.StartGame; break;
                        case 10: tmp7 = global::BravoNor.Engine.Dtos.PlayType.ForceEndTurn; break;
                        case 11: tmp7 = global::BravoNor.Engine.Dtos.PlayType.KeepSuperBlock; break;
                        case 12: tmp7 = global::BravoNor.Engine.Dtos.PlayType.PlaySuperBlock; break;
                        case 13: tmp7 = global::BravoNor.Engine.Dtos.PlayType.HorribleFailure; break;
                        default: source.ThrowEnumException(typeof(global::BravoNor.Engine.Dtos.PlayType), tmp9); break;
                    }
                    // Only the decoded value is stored. If field 5 appears more than once, the
                    // last valid occurrence wins.
                    obj.Type = tmp7;
                    continue;
                default:
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.Play(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new global::BravoNor.Engine.Dtos.Play(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// Writes Play as nested field 1, but only when it is not null. A command with a null Play
    /// serializes to an empty message.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Dtos.GameCommandDto obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(global::BravoNor.Engine.Dtos.GameCommandDto))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Dtos.GameCommandDto), obj.GetType());
        var tmp0 = obj.Play;
        if(tmp0 != null)
        {
            // write message header
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            // The Play instance is handed to StartSubItem so the writer can track it while its
            // fields are nested.
            var tmp1 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp0, dest);
            Write(tmp0, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tmp1, dest);
        }
    }
    /// <summary>
    /// Reads field 1 as a nested Play. Any other field is skipped. An empty stream yields a
    /// GameCommandDto whose Play is whatever its constructor left there.
    /// </summary>
    private static global::BravoNor.Engine.Dtos.GameCommandDto Read(global::BravoNor.Engine.Dtos.GameCommandDto obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.GameCommandDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp0__item0__p = obj.Play;
                    var tmp1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // The existing Play, if there is one, is passed in so the nested fields merge
                    // into it. When it is null, the Play overload creates a new instance, which
                    // also covers a zero-length sub-message.
                    var tmp2__item = Read(tmp0__item0__p, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tmp1, source);
                    var tmp0__item = tmp2__item;
                    // Only a non-null result replaces the property. The Play overload always
                    // returns an instance, so in practice the property ends up holding the merged
                    // or newly created Play.
                    if (tmp0__item != null)
                        obj.Play = tmp0__item;
                    continue;
                default:
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.GameCommandDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new global::BravoNor.Engine.Dtos.GameCommandDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// Each string is written as a length-delimited field only when it is not null. An empty string
    /// is still written, as its header followed by a zero length, so it survives a round trip as
    /// empty rather than null.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Dtos.CommandFailureResponseDto obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(global::BravoNor.Engine.Dtos.CommandFailureResponseDto))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Dtos.CommandFailureResponseDto), obj.GetType());
        var tmp0 = obj.CommandType;
        if(tmp0 != null)
        {
            // write string header
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp0, dest);
        }
        var tmp1 = obj.Reason;
        if(tmp1 != null)
        {
            // write string header
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp1, dest);
        }
    }
    /// <summary>
    /// CommandType comes from field 1 and Reason from field 2. A field that is absent leaves its
    /// property as the constructor or the caller set it.
    /// </summary>
    private static global::BravoNor.Engine.Dtos.CommandFailureResponseDto Read(global::BravoNor.Engine.Dtos.CommandFailureResponseDto obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.CommandFailureResponseDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp0 = source.ReadString();
                    // The value is assigned only when the string read is not null, so an existing
                    // value is never cleared by the reader.
                    if(tmp0 != null) obj.CommandType = tmp0;
                    continue;
                case 2:
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.CommandFailureResponseDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    var tmp1 = source.ReadString();
                    if(tmp1 != null) obj.Reason = tmp1;
                    continue;
                default:
                    if(obj == null) { obj = new global::BravoNor.Engine.Dtos.CommandFailureResponseDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new global::BravoNor.Engine.Dtos.CommandFailureResponseDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// Follows the same rules as the failure response, but with CommandType as field 1 only. A null
    /// CommandType produces an empty message.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Dtos.CommandSuccessResponseDto obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(global::BravoNor.Engine.Dtos.CommandSuccessResponseDto))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Dtos.CommandSuccessResponseDto), obj.GetType());
        var tmp0 = obj.CommandType;
        if(tmp0 != null)
        {
            // write string header
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp0, dest);
        }
    }
}
