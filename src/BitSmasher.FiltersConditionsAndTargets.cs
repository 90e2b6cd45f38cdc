public sealed partial class BitSmasher : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Reads one TriggerTargetFilter message body from the reader's current position. If a non-null
    /// instance is passed in, incoming fields are merged into it, so a caller can deserialize onto
    /// an existing filter. Otherwise an instance is created lazily the first time any field, known
    /// or unknown, is seen. The caller supplies any enclosing sub-item framing. The loop stops when
    /// ReadFieldHeader returns 0, which happens at the end of the enclosing sub-item or stream.
    /// </summary>
    private static global::BravoNor.Engine.Components.TriggerTargetFilter Read(global::BravoNor.Engine.Components.TriggerTargetFilter value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // The loop condition reads the next field number and tests it in one step. Fields are
        // handled in whatever order they arrive. A field number that appears twice is handled
        // twice, with the later occurrence applied on top of the earlier one.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    // The instance is created before the payload is read, so even a field with
                    // empty contents yields an object. NoteObject hands the new instance to the
                    // reader immediately after construction, before any nested content is read.
                    if(value == (global::BravoNor.Engine.Components.TriggerTargetFilter)null) { value = new global::BravoNor.Engine.Components.TriggerTargetFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    global::BravoNor.Engine.EntityQuery __value_Query_31;
                    {
                        // The current Query is passed into the nested Read so incoming data merges
                        // into an existing query instead of replacing it. On a freshly created
                        // filter, this is whatever the constructor left there.
                        global::BravoNor.Engine.EntityQuery __value_Query_3 = value.Query;
                        // Field 1 holds a length-delimited embedded message. StartSubItem limits
                        // reading to that message's bytes and returns a token. EndSubItem with the
                        // same token must follow, so the outer loop resumes exactly after the
                        // nested bytes. Without it, the reader would stay bound to the sub-item.
                        var __token_Query_3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.EntityQuery __value_Query_3_local = Read(__value_Query_3, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(__token_Query_3, source);
                        __value_Query_31 = __value_Query_3_local;
                    }
                    // Only a non-null result is assigned. A null from the nested read leaves the
                    // existing Query in place rather than clearing it.
                    if(__value_Query_31 != null) value.Query = __value_Query_31;
                    break;
                default:
                    if(value == (global::BravoNor.Engine.Components.TriggerTargetFilter)null) { value = new global::BravoNor.Engine.Components.TriggerTargetFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // Any field number other than 1 is consumed by SkipField according to its wire
                    // type. Data carrying extra fields can therefore still be read, and only the
                    // Query is kept.
                    source.SkipField();
                    break;
            }
        }
        // This is reached when the body had no fields at all, for example a sub-item of length 0.
        // The method still returns a new default instance, so it returns a non-null object
        // whenever it completes without an exception.
        if(value == (global::BravoNor.Engine.Components.TriggerTargetFilter)null) { value = new global::BravoNor.Engine.Components.TriggerTargetFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Writes only the body of a SelfEntityFilter: a single optional field 1 holding the Query. The
    /// length prefix around the body is produced by whoever calls this method. A null value fails
    /// at the GetType call, so callers must pass an instance.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.SelfEntityFilter value, global::ProtoBuf.ProtoWriter dest)
    {
        // The runtime type must match exactly. A subclass instance is rejected through
        // ThrowUnexpectedSubtype rather than being written as if it were this base type, with its
        // extra data dropped.
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.SelfEntityFilter)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.SelfEntityFilter), value.GetType());
        global::BravoNor.Engine.EntityQuery fieldValue;
        // A null Query writes nothing for field 1. On reading, the field is absent and the
        // target's Query keeps its constructor or merge value.
        if((fieldValue = value.Query) != null)
        {
            // WireType.String is protobuf's length-delimited type. For field 1 the key byte is (1
            // << 3) | 2 = 0x0A, followed by the varint length of the query body.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            // StartSubItem reserves the length prefix, Write fills in the query body, and
            // EndSubItem completes the prefix with the byte count. These three calls must stay
            // paired and in this order.
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(fieldValue, dest);
            Write(fieldValue, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Reads a SelfEntityFilter with the same steps as the TriggerTargetFilter reader. It merges
    /// onto a passed-in instance, creates one lazily otherwise, merges field 1 into Query, skips
    /// unknown fields, and returns a default instance for an empty body.
    /// </summary>
    private static global::BravoNor.Engine.Components.SelfEntityFilter Read(global::BravoNor.Engine.Components.SelfEntityFilter value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(value == (global::BravoNor.Engine.Components.SelfEntityFilter)null) { value = new global::BravoNor.Engine.Components.SelfEntityFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    global::BravoNor.Engine.EntityQuery __value_Query_34;
                    {
                        // Reading field 1 a second time merges into the Query produced by the
                        // first occurrence, because that object is what is passed back in here.
                        global::BravoNor.Engine.EntityQuery __value_Query_3 = value.Query;
                        var __token_Query_3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.EntityQuery __value_Query_3_local = Read(__value_Query_3, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(__token_Query_3, source);
                        __value_Query_34 = __value_Query_3_local;
                    }
                    if(__value_Query_34 != null) value.Query = __value_Query_34;
                    break;
                default:
                    if(value == (global::BravoNor.Engine.Components.SelfEntityFilter)null) { value = new global::BravoNor.Engine.Components.SelfEntityFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        if(value == (global::BravoNor.Engine.Components.SelfEntityFilter)null) { value = new global::BravoNor.Engine.Components.SelfEntityFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Writes a SelfLaneEntityFilter with exactly the same layout as SelfEntityFilter. Given the
    /// same Query, the two produce identical bytes. The body does not record which of the two types
    /// it came from; the reader the caller selects decides that.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.SelfLaneEntityFilter value, global::ProtoBuf.ProtoWriter dest)
    {
        // Only an exact SelfLaneEntityFilter passes; a derived type throws before anything is
        // written.
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.SelfLaneEntityFilter)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.SelfLaneEntityFilter), value.GetType());
        global::BravoNor.Engine.EntityQuery fieldValue;
        if((fieldValue = value.Query) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(fieldValue, dest);
            Write(fieldValue, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Reads a SelfLaneEntityFilter. Field 1 carries the Query, every other field is skipped, and a
    /// body with no fields produces a default instance instead of null.
    /// </summary>
    private static global::BravoNor.Engine.Components.SelfLaneEntityFilter Read(global::BravoNor.Engine.Components.SelfLaneEntityFilter value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(value == (global::BravoNor.Engine.Components.SelfLaneEntityFilter)null) { value = new global::BravoNor.Engine.Components.SelfLaneEntityFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    global::BravoNor.Engine.EntityQuery __value_Query_36;
                    {
                        global::BravoNor.Engine.EntityQuery __value_Query_3 = value.Query;
                        var __token_Query_3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.EntityQuery __value_Query_3_local = Read(__value_Query_3, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(__token_Query_3, source);
                        __value_Query_36 = __value_Query_3_local;
                    }
                    // Assigning only non-null results means a nested read cannot replace an
                    // existing query with null.
                    if(__value_Query_36 != null) value.Query = __value_Query_36;
                    break;
                default:
                    if(value == (global::BravoNor.Engine.Components.SelfLaneEntityFilter)null) { value = new global::BravoNor.Engine.Components.SelfLaneEntityFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        if(value == (global::BravoNor.Engine.Components.SelfLaneEntityFilter)null) { value = new global::BravoNor.Engine.Components.SelfLaneEntityFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Writes a TargetLaneEntityFilter as one optional field 1 holding the Query. With a null Query
    /// the body is zero bytes long.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.TargetLaneEntityFilter value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.TargetLaneEntityFilter)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.TargetLaneEntityFilter), value.GetType());
        global::BravoNor.Engine.EntityQuery fieldValue;
        // When Query is non-null, the body is the key 0x0A, the query's byte length as a varint,
        // and then the query bytes.
        if((fieldValue = value.Query) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(fieldValue, dest);
            Write(fieldValue, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Reads a TargetLaneEntityFilter. Field 1 is merged into the existing Query if one is present.
    /// Unknown fields are skipped, and the result is non-null whenever the method returns normally.
    /// </summary>
    private static global::BravoNor.Engine.Components.TargetLaneEntityFilter Read(global::BravoNor.Engine.Components.TargetLaneEntityFilter value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(value == (global::BravoNor.Engine.Components.TargetLaneEntityFilter)null) { value = new global::BravoNor.Engine.Components.TargetLaneEntityFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    global::BravoNor.Engine.EntityQuery __value_Query_38;
                    {
                        global::BravoNor.Engine.EntityQuery __value_Query_3 = value.Query;
                        var __token_Query_3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.EntityQuery __value_Query_3_local = Read(__value_Query_3, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(__token_Query_3, source);
                        __value_Query_38 = __value_Query_3_local;
                    }
                    if(__value_Query_38 != null) value.Query = __value_Query_38;
                    break;
                default:
                    if(value == (global::BravoNor.Engine.Components.TargetLaneEntityFilter)null) { value = new global::BravoNor.Engine.Components.TargetLaneEntityFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        if(value == (global::BravoNor.Engine.Components.TargetLaneEntityFilter)null) { value = new global::BravoNor.Engine.Components.TargetLaneEntityFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Writes a PlayerInfoCondition as an optional Query in field 1 followed by Faction in field 2.
    /// Faction is always written, even when it holds Plants, which encodes as 0. For example, a
    /// null Query with Faction Zombies produces just 0x10 0x01: the key for field 2 as a varint,
    /// then the number 1.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.PlayerInfoCondition value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.PlayerInfoCondition)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.PlayerInfoCondition), value.GetType());
        global::BravoNor.Engine.EntityQuery fieldValue;
        if((fieldValue = value.Query) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(fieldValue, dest);
            Write(fieldValue, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        global::BravoNor.Engine.FactionType fieldValue2 = value.Faction;
        // The header is written before the value is checked. An unmapped Faction therefore raises
        // its exception after field 2's key has already been handed to the writer.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        // Wire numbers come from this switch by member name, not from FactionType's own numeric
        // values: Plants is 0, Zombies is 1 and All is 2. Renumbering the enum leaves the bytes
        // unchanged. A new member with no case here reaches the default branch and throws.
        switch (fieldValue2)
        {
            case global::BravoNor.Engine.FactionType.Plants:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 0, writer: dest);
                break;
            case global::BravoNor.Engine.FactionType.Zombies:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 1, writer: dest);
                break;
            case global::BravoNor.Engine.FactionType.All:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 2, writer: dest);
                break;
            default:
                // Any FactionType value outside the three named cases, such as one cast from an
                // arbitrary integer, ends here. ThrowEnumException reports the value instead of
                // writing a number.
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, fieldValue2);
                break;
        }
    }
    /// <summary>
    /// Reads a PlayerInfoCondition. Fields 1 and 2 are accepted in either order. A body without
    /// field 2 leaves Faction at whatever the constructor or the merge target held.
    /// </summary>
    private static global::BravoNor.Engine.Components.PlayerInfoCondition Read(global::BravoNor.Engine.Components.PlayerInfoCondition value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(value == (global::BravoNor.Engine.Components.PlayerInfoCondition)null) { value = new global::BravoNor.Engine.Components.PlayerInfoCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    global::BravoNor.Engine.EntityQuery __value_Query_310;
                    {
                        global::BravoNor.Engine.EntityQuery __value_Query_3 = value.Query;
                        var __token_Query_3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.EntityQuery __value_Query_3_local = Read(__value_Query_3, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(__token_Query_3, source);
                        __value_Query_310 = __value_Query_3_local;
                    }
                    if(__value_Query_310 != null) value.Query = __value_Query_310;
                    break;
                case 2:
                    if(value == (global::BravoNor.Engine.Components.PlayerInfoCondition)null) { value = new global::BravoNor.Engine.Components.PlayerInfoCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // The varint is read as an int32 and translated through the same table the
                    // writer uses: 0 is Plants, 1 is Zombies, 2 is All.
                    int factionValue = source.ReadInt32();
                    switch (factionValue)
                    {
                        case 0:
                            value.Faction = global::BravoNor.Engine.FactionType.Plants;
                            break;
                        case 1:
                            value.Faction = global::BravoNor.Engine.FactionType.Zombies;
                            break;
                        case 2:
                            value.Faction = global::BravoNor.Engine.FactionType.All;
                            break;
                        // An unrecognised number such as 3 is not skipped the way an unknown field
                        // is. ThrowEnumException aborts the whole read.
                        default:
                            source.ThrowEnumException(typeof(global::BravoNor.Engine.FactionType), factionValue);
                            break;
                    }
                    break;
                default:
                    if(value == (global::BravoNor.Engine.Components.PlayerInfoCondition)null) { value = new global::BravoNor.Engine.Components.PlayerInfoCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        if(value == (global::BravoNor.Engine.Components.PlayerInfoCondition)null) { value = new global::BravoNor.Engine.Components.PlayerInfoCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Writes a QueryEntityCondition in three fields: Finder as 1, ConditionEvaluationType as 2 and
    /// Query as 3. Finder and Query share the same nested EntityQuery encoding and are
    /// distinguished only by field number. Fields 1 and 3 are omitted when null; field 2 is always
    /// present.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.QueryEntityCondition value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.QueryEntityCondition)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.QueryEntityCondition), value.GetType());
        // fieldValue is reused for both Finder and Query. Each use assigns it inside the null
        // test, so the Finder reference cannot leak into the Query check.
        global::BravoNor.Engine.EntityQuery fieldValue;
        if((fieldValue = value.Finder) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(fieldValue, dest);
            Write(fieldValue, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // The evaluation type is always written: All maps to 0 and Any to 1. With Finder and Query
        // both null and the type set to Any, the body is exactly 0x10 0x01.
        global::BravoNor.Engine.Components.QueryEntityConditionEvaluationType fieldValue2 = value.ConditionEvaluationType;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        switch (fieldValue2)
        {
            case global::BravoNor.Engine.Components.QueryEntityConditionEvaluationType.All:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 0, writer: dest);
                break;
            case global::BravoNor.Engine.Components.QueryEntityConditionEvaluationType.Any:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 1, writer: dest);
                break;
            // Any value other than All or Any throws here. Field 2's key has already been written
            // and Query has not been written yet.
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, fieldValue2);
                break;
        }
        // Query goes last with key (3 << 3) | 2 = 0x1A. A reader still accepts it if it arrives
        // before the other fields.
        if((fieldValue = value.Query) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(fieldValue, dest);
            Write(fieldValue, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Reads a QueryEntityCondition. Finder and Query are each merged into their own existing
    /// instances, so data for one never touches the other. The evaluation type is decoded strictly,
    /// and unknown fields are skipped.
    /// </summary>
    private static global::BravoNor.Engine.Components.QueryEntityCondition Read(global::BravoNor.Engine.Components.QueryEntityCondition value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(value == (global::BravoNor.Engine.Components.QueryEntityCondition)null) { value = new global::BravoNor.Engine.Components.QueryEntityCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    global::BravoNor.Engine.EntityQuery __value_Finder_316;
                    {
                        // The existing Finder is passed in so nested data merges into it. A null
                        // result below leaves the current Finder unchanged.
                        global::BravoNor.Engine.EntityQuery __value_Finder_3 = value.Finder;
                        var __token_Finder_3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.EntityQuery __value_Finder_3_local = Read(__value_Finder_3, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(__token_Finder_3, source);
                        __value_Finder_316 = __value_Finder_3_local;
                    }
                    if(__value_Finder_316 != null) value.Finder = __value_Finder_316;
                    break;
                case 2:
                    if(value == (global::BravoNor.Engine.Components.QueryEntityCondition)null) { value = new global::BravoNor.Engine.Components.QueryEntityCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // 0 becomes All and 1 becomes Any. Any other number throws rather than falling
                    // back to a default.
                    int evaluationTypeValue = source.ReadInt32();
                    switch (evaluationTypeValue)
                    {
                        case 0:
                            value.ConditionEvaluationType = global::BravoNor.Engine.Components.QueryEntityConditionEvaluationType.All;
                            break;
                        case 1:
                            value.ConditionEvaluationType = global::BravoNor.Engine.Components.QueryEntityConditionEvaluationType.Any;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::BravoNor.Engine.Components.QueryEntityConditionEvaluationType), evaluationTypeValue);
                            break;
                    }
                    break;
                // Field 3 is handled exactly like field 1 but targets Query. A message carrying
                // only field 3 leaves Finder at its constructor value.
                case 3:
                    if(value == (global::BravoNor.Engine.Components.QueryEntityCondition)null) { value = new global::BravoNor.Engine.Components.QueryEntityCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    global::BravoNor.Engine.EntityQuery __value_Query_318;
                    {
                        global::BravoNor.Engine.EntityQuery __value_Query_3 = value.Query;
                        var __token_Query_3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.EntityQuery __value_Query_3_local = Read(__value_Query_3, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(__token_Query_3, source);
                        __value_Query_318 = __value_Query_3_local;
                    }
                    // As with Finder, a null result from the nested read does not clear an
                    // existing Query.
                    if(__value_Query_318 != null) value.Query = __value_Query_318;
                    break;
                default:
                    if(value == (global::BravoNor.Engine.Components.QueryEntityCondition)null) { value = new global::BravoNor.Engine.Components.QueryEntityCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        if(value == (global::BravoNor.Engine.Components.QueryEntityCondition)null) { value = new global::BravoNor.Engine.Components.QueryEntityCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Writes an EffectValueCondition as three varint fields with no nested messages, all of them
    /// always written. For example, EffectValue HealAmount, operator GreaterOrEqual and ValueAmount
    /// 3 encode as 08 02 10 02 18 03. That is key 0x08 with value 2, key 0x10 with value 2, and key
    /// 0x18 with value 3.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.EffectValueCondition value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.EffectValueCondition)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.EffectValueCondition), value.GetType());
        // The eleven named EffectValue members map to 0 through 10 in the order listed, from None
        // as 0 to SetStatValue as 10. The same table appears in the reader. Both switches must
        // change together, or a round trip will either throw or land on a different member.
        global::BravoNor.Engine.Effects.EffectValue fieldValue = value.EffectValue;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        switch (fieldValue)
        {
            case global::BravoNor.Engine.Effects.EffectValue.None:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 0, writer: dest);
                break;
            case global::BravoNor.Engine.Effects.EffectValue.DamageAmount:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 1, writer: dest);
                break;
            case global::BravoNor.Engine.Effects.EffectValue.HealAmount:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 2, writer: dest);
                break;
            case global::BravoNor.Engine.Effects.EffectValue.AttackBuffAmount:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 3, writer: dest);
                break;
            case global::BravoNor.Engine.Effects.EffectValue.HealthBuffAmount:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 4, writer: dest);
                break;
            case global::BravoNor.Engine.Effects.EffectValue.TotalBuffAmount:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 5, writer: dest);
                break;
            case global::BravoNor.Engine.Effects.EffectValue.DrawnCardId:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 6, writer: dest);
                break;
            case global::BravoNor.Engine.Effects.EffectValue.HandId:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 7, writer: dest);
                break;
            case global::BravoNor.Engine.Effects.EffectValue.DeckId:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 8, writer: dest);
                break;
            case global::BravoNor.Engine.Effects.EffectValue.AbilityValue:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 9, writer: dest);
                break;
            case global::BravoNor.Engine.Effects.EffectValue.SetStatValue:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 10, writer: dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, fieldValue);
                break;
        }
        // The comparison operator uses its own small table: Equal is 0, LessOrEqual is 1 and
        // GreaterOrEqual is 2. An unlisted value throws after field 2's key is written.
        global::BravoNor.Engine.Queries.StatComparisonOperator fieldValue2 = value.ComparisonOperator;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        switch (fieldValue2)
        {
            case global::BravoNor.Engine.Queries.StatComparisonOperator.Equal:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 0, writer: dest);
                break;
            case global::BravoNor.Engine.Queries.StatComparisonOperator.LessOrEqual:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 1, writer: dest);
                break;
            case global::BravoNor.Engine.Queries.StatComparisonOperator.GreaterOrEqual:
                global::ProtoBuf.ProtoWriter.WriteInt32(value: 2, writer: dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, fieldValue2);
                break;
        }
        // ValueAmount is written as a plain int32 varint, not zigzag-encoded. Values 0 to 127 take
        // one byte, while a negative amount such as -1 is sign-extended and takes ten bytes. Zero
        // is still written explicitly.
        int fieldValue3 = value.ValueAmount;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(value: fieldValue3, writer: dest);
    }
    /// <summary>
    /// Reads an EffectValueCondition. Each recognised field overwrites its property, so if a field
    /// appears twice the last occurrence wins. Absent fields keep the values already on the
    /// instance.
    /// </summary>
    private static global::BravoNor.Engine.Components.EffectValueCondition Read(global::BravoNor.Engine.Components.EffectValueCondition value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(value == (global::BravoNor.Engine.Components.EffectValueCondition)null) { value = new global::BravoNor.Engine.Components.EffectValueCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // This translates the number back through the writer's table. For example, 6
                    // becomes DrawnCardId and 9 becomes AbilityValue.
                    int effectValue = source.ReadInt32();
                    switch (effectValue)
                    {
                        case 0:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.None;
                            break;
                        case 1:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.DamageAmount;
                            break;
                        case 2:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.HealAmount;
                            break;
                        case 3:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.AttackBuffAmount;
                            break;
                        case 4:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.HealthBuffAmount;
                            break;
                        case 5:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.TotalBuffAmount;
                            break;
                        case 6:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.DrawnCardId;
                            break;
                        case 7:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.HandId;
                            break;
                        case 8:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.DeckId;
                            break;
                        case 9:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.AbilityValue;
                            break;
                        case 10:
                            value.EffectValue = global::BravoNor.Engine.Effects.EffectValue.SetStatValue;
                            break;
                        // A number outside 0 to 10 throws instead of being skipped, ending the
                        // whole read.
                        default:
                            source.ThrowEnumException(typeof(global::BravoNor.Engine.Effects.EffectValue), effectValue);
                            break;
                    }
                    break;
                case 2:
                    if(value == (global::BravoNor.Engine.Components.EffectValueCondition)null) { value = new global::BravoNor.Engine.Components.EffectValueCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // 0, 1 and 2 map back to Equal, LessOrEqual and GreaterOrEqual. Any other
                    // number throws.
                    int operatorValue = source.ReadInt32();
                    switch (operatorValue)
                    {
                        case 0:
                            value.ComparisonOperator = global::BravoNor.Engine.Queries.StatComparisonOperator.Equal;
                            break;
                        case 1:
                            value.ComparisonOperator = global::BravoNor.Engine.Queries.StatComparisonOperator.LessOrEqual;
                            break;
                        case 2:
                            value.ComparisonOperator = global::BravoNor.Engine.Queries.StatComparisonOperator.GreaterOrEqual;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::BravoNor.Engine.Queries.StatComparisonOperator), operatorValue);
                            break;
                    }
                    break;
                case 3:
                    if(value == (global::BravoNor.Engine.Components.EffectValueCondition)null) { value = new global::BravoNor.Engine.Components.EffectValueCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // ValueAmount is taken as read, with no range check. Any int32, including
                    // negatives, is accepted.
                    value.ValueAmount = source.ReadInt32();
                    break;
                default:
                    if(value == (global::BravoNor.Engine.Components.EffectValueCondition)null) { value = new global::BravoNor.Engine.Components.EffectValueCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        if(value == (global::BravoNor.Engine.Components.EffectValueCondition)null) { value = new global::BravoNor.Engine.Components.EffectValueCondition(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// PrimaryTargetFilter has no serialized fields. Write performs only the exact-type check, so
    /// its body is zero bytes and carries no information beyond its presence.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.PrimaryTargetFilter value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.PrimaryTargetFilter)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.PrimaryTargetFilter), value.GetType());
    }
    /// <summary>
    /// Reads a PrimaryTargetFilter. Because no field number is recognised, every field present is
    /// skipped. The result carries only what the constructor or the passed-in instance already
    /// held.
    /// </summary>
    private static global::BravoNor.Engine.Components.PrimaryTargetFilter Read(global::BravoNor.Engine.Components.PrimaryTargetFilter value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                // The switch has only a default branch. Each field is consumed and discarded, but
                // its presence still triggers creation of the instance.
                default:
                    if(value == (global::BravoNor.Engine.Components.PrimaryTargetFilter)null) { value = new global::BravoNor.Engine.Components.PrimaryTargetFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty body, which is what the writer produces, ends here and yields a fresh default
        // instance.
        if(value == (global::BravoNor.Engine.Components.PrimaryTargetFilter)null) { value = new global::BravoNor.Engine.Components.PrimaryTargetFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// SecondaryTargetFilter likewise writes an empty body once its exact runtime type is
    /// confirmed. A subclass instance throws instead.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.SecondaryTargetFilter value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.SecondaryTargetFilter)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.SecondaryTargetFilter), value.GetType());
    }
    /// <summary>
    /// Reads a SecondaryTargetFilter by skipping every field. The returned object is the passed-in
    /// instance, or a new default one if none was given.
    /// </summary>
    private static global::BravoNor.Engine.Components.SecondaryTargetFilter Read(global::BravoNor.Engine.Components.SecondaryTargetFilter value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                default:
                    if(value == (global::BravoNor.Engine.Components.SecondaryTargetFilter)null) { value = new global::BravoNor.Engine.Components.SecondaryTargetFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        if(value == (global::BravoNor.Engine.Components.SecondaryTargetFilter)null) { value = new global::BravoNor.Engine.Components.SecondaryTargetFilter(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// PrimaryTargets has no serialized fields either. Only the exact runtime type is checked, and
    /// zero bytes are written.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.PrimaryTargets value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.PrimaryTargets)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.PrimaryTargets), value.GetType());
    }
    /// <summary>
    /// Every field in a PrimaryTargets body is skipped. An empty body still returns a new default
    /// instance, so the result is non-null.
    /// </summary>
    private static global::BravoNor.Engine.Components.PrimaryTargets Read(global::BravoNor.Engine.Components.PrimaryTargets value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                default:
                    if(value == (global::BravoNor.Engine.Components.PrimaryTargets)null) { value = new global::BravoNor.Engine.Components.PrimaryTargets(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        if(value == (global::BravoNor.Engine.Components.PrimaryTargets)null) { value = new global::BravoNor.Engine.Components.PrimaryTargets(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// SecondaryTargets writes nothing after the type check, leaving an empty body for the caller's
    /// framing to wrap.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.SecondaryTargets value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.SecondaryTargets)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.SecondaryTargets), value.GetType());
    }
    /// <summary>
    /// Reads SecondaryTargets by discarding all fields. The object returned is either the merge
    /// target or a newly constructed default.
    /// </summary>
    private static global::BravoNor.Engine.Components.SecondaryTargets Read(global::BravoNor.Engine.Components.SecondaryTargets value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                default:
                    if(value == (global::BravoNor.Engine.Components.SecondaryTargets)null) { value = new global::BravoNor.Engine.Components.SecondaryTargets(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        if(value == (global::BravoNor.Engine.Components.SecondaryTargets)null) { value = new global::BravoNor.Engine.Components.SecondaryTargets(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// DrawOrder is written as an empty body. The only work here is rejecting a runtime type other
    /// than DrawOrder itself, and a null value fails at GetType before that check.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.DrawOrder value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof (global::BravoNor.Engine.Components.DrawOrder)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::BravoNor.Engine.Components.DrawOrder), value.GetType());
    }
}
