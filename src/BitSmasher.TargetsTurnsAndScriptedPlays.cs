/*
 * Reads and writes several game components in the protobuf wire format, as members of a
 * protobuf-net TypeModel. Each Write overload first rejects any runtime type other than its
 * declared one. It then emits fields in ascending field-number order and wraps child objects
 * between StartSubItem and EndSubItem. Each Read overload loops over field headers until the
 * reader reports the end of the current message, creates its instance on the first field,
 * registers it with NoteObject and skips unknown fields. Nested objects and the Targets subtypes
 * go through other Read and Write overloads of this class, chosen by the static type of the
 * argument. These calls share one reader or writer position, so every sub-item token must be
 * closed by the same call path that opened it.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using BravoNor.Engine.Components;

    public sealed partial class BitSmasher : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills the given Targets or creates one. Fields 1 and 2 carry the PrimaryTargets and
        /// SecondaryTargets subtypes as nested messages, so the returned object can be a different,
        /// more derived instance than the argument, and callers must use the return value rather
        /// than the argument they passed.
        /// </summary>
        static global::BravoNor.Engine.Components.Targets Read(global::BravoNor.Engine.Components.Targets value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 once the current message or sub-item has no bytes left,
            // which ends the loop. Each positive result is the number of the next field, and
            // fields may arrive in any order or more than once.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:

                        // An existing object that is not already a PrimaryTargets is replaced by a
                        // new PrimaryTargets. ProtoReader.Merge carries the state read so far into
                        // it, so base fields that came before the subtype marker are kept.
                        if (value != null && !(value is global::BravoNor.Engine.Components.PrimaryTargets))
                        {
                            global::BravoNor.Engine.Components.Targets __tmp = value; global::BravoNor.Engine.Components.PrimaryTargets __prop = new global::BravoNor.Engine.Components.PrimaryTargets();
                            // The new subtype instance is registered with the reader before Merge
                            // fills it, matching the order used wherever an instance is created in
                            // this class.
                            global::ProtoBuf.ProtoReader.NoteObject(__prop, source);
                            value = (global::BravoNor.Engine.Components.Targets)global::ProtoBuf.ProtoReader.Merge(source, __tmp, __prop);
                        }
                        {
                            global::ProtoBuf.SubItemToken __pass_token = default(global::ProtoBuf.SubItemToken);
                            // If value is null, this cast yields null and the PrimaryTargets
                            // overload builds the instance itself; otherwise the promotion above
                            // makes the cast succeed.
                            var __tmp = (global::BravoNor.Engine.Components.PrimaryTargets)value;
                            // The subtype's own fields sit in a length-delimited sub-message.
                            // StartSubItem limits the reader to those bytes, EndSubItem with the
                            // same token restores the outer limit, and base fields after it are
                            // read by this loop into the subtype object.
                            __pass_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // The subtype overload's result becomes the object this loop keeps
                            // filling, so later base fields such as OrderInLane land on the
                            // derived instance.
                            value = Read(__tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(__pass_token, source);
                        }
                        break;
                    case 2:

                        // Same promotion as field 1, but to SecondaryTargets. If both fields 1 and
                        // 2 appear, the later one builds a new SecondaryTargets from the object
                        // assembled so far.
                        if (value != null && !(value is global::BravoNor.Engine.Components.SecondaryTargets))
                        {
                            global::BravoNor.Engine.Components.Targets __tmp = value; global::BravoNor.Engine.Components.SecondaryTargets __prop = new global::BravoNor.Engine.Components.SecondaryTargets();
                            global::ProtoBuf.ProtoReader.NoteObject(__prop, source);
                            value = (global::BravoNor.Engine.Components.Targets)global::ProtoBuf.ProtoReader.Merge(source, __tmp, __prop);
                        }
                        {
                            global::ProtoBuf.SubItemToken __pass_token = default(global::ProtoBuf.SubItemToken);
                            var __tmp = (global::BravoNor.Engine.Components.SecondaryTargets)value;
                            __pass_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            value = Read(__tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(__pass_token, source);
                        }
                        break;
                    case 3:
                        // The base fields create a plain Targets on demand, so a message with no
                        // subtype field yields a Targets rather than one of its subtypes.
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.Targets();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        var oldVal = value.TargetEntityIds;
                        bool isNew = oldVal == null;
                        if (isNew)
                            oldVal = new global::System.Collections.Generic.List<int>();
                        // Repeated ints may arrive packed, as one length-delimited block of
                        // varints, or unpacked, with one header per value, and both are read. For
                        // example, ids 5 and 7 sent as a single field-3 block or as two field-3
                        // varints append 5 then 7 in either case.
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // HasSubValue stays true until the block's declared length is used up,
                            // so a zero-length packed block adds nothing.
                            while (ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                oldVal.Add(source.ReadInt32());
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            // FieldNumber is 3 here. TryReadFieldHeader consumes the next header
                            // only when it carries that same number and otherwise leaves it for
                            // the outer loop, so a run of consecutive unpacked ids is read in one
                            // pass.
                            var tag = source.FieldNumber;
                            do
                            {
                                oldVal.Add(source.ReadInt32());
                            } while (source.TryReadFieldHeader(tag));
                        }
                        isNew = !(oldVal == value.TargetEntityIds);
                        if (isNew) { }
                        break;
                    case 4:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.Targets();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // A repeated field 4 overwrites the earlier value, the usual last-one-wins
                        // rule for scalar fields.
                        value.OrderInLane = source.ReadInt32();
                        break;
                    default:
                        {
                            // An unknown field number still forces the instance to exist, so the
                            // result is non-null. SkipField then steps over the entry using the
                            // wire type from its header, which lets data carrying extra fields be
                            // read.
                            if (value == null)
                            {
                                value = new global::BravoNor.Engine.Components.Targets();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                            break;
                        }
                }
            }
            // A message with no fields, such as a zero-length sub-item, still produces a fresh
            // Targets, so no path through this method returns null.
            if (value == null)
            {
                value = new global::BravoNor.Engine.Components.Targets();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes a TurnCounter as a single varint in field 1.
        /// </summary>
        private static void Write(BravoNor.Engine.Components.TurnCounter _, global::ProtoBuf.ProtoWriter dest)
        {
            // GetType gives the runtime type, and the typeof comparison rejects derived classes,
            // whose extra members this writer has no fields for.
            var __actualType = _.GetType();
            if (__actualType != typeof(BravoNor.Engine.Components.TurnCounter))
                ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.TurnCounter), __actualType);
            // Count is written even when it is zero, so the reader always receives field 1
            // explicitly instead of keeping a default.
            var val0 = _.Count;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
        }
        /// <summary>
        /// Sets Count from field 1, keeping the last value if the field repeats. Without field 1,
        /// Count stays as the constructor or the passed-in instance left it.
        /// </summary>
        private static global::BravoNor.Engine.Components.TurnCounter Read(global::BravoNor.Engine.Components.TurnCounter value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.TurnCounter();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.Count = source.ReadInt32();
                        break;
                    default:
                        {
                            if (value == null)
                            {
                                value = new global::BravoNor.Engine.Components.TurnCounter();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                            break;
                        }
                }
            }
            if (value == null)
            {
                value = new global::BravoNor.Engine.Components.TurnCounter();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes each element of Entities as its own field-1 sub-message, encoded by the Entity
        /// overload of Write. A null list and an empty list both write nothing, so the two cannot
        /// be told apart after a round trip.
        /// </summary>
        private static void Write(BravoNor.Engine.Components.EffectEntitiesDescriptor _, global::ProtoBuf.ProtoWriter dest)
        {
            var __actualType = _.GetType();
            if (__actualType != typeof(BravoNor.Engine.Components.EffectEntitiesDescriptor))
                ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.EffectEntitiesDescriptor), __actualType);

            if (_.Entities != null)
                foreach (var obj in _.Entities)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    // StartSubItem opens a length-delimited region for this element, and
                    // EndSubItem with the returned token completes its length prefix after the
                    // Entity's fields have been written.
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(obj, dest);
                    Write(obj, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
        }
        /// <summary>
        /// Reads the repeated field 1 into Entities. Sub-messages are never packed, so unlike the
        /// int lists there is only the one-header-per-element form.
        /// </summary>
        private static global::BravoNor.Engine.Components.EffectEntitiesDescriptor Read(global::BravoNor.Engine.Components.EffectEntitiesDescriptor value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.EffectEntitiesDescriptor();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        var oldVal = value.Entities;
                        bool isNew = oldVal == null;
                        if (isNew)
                            oldVal = new global::System.Collections.Generic.List<BravoNor.Engine.Entity>();
                        // Consecutive field-1 entries are consumed in this loop. A field-1 entry
                        // that appears after some other field enters this case again and appends
                        // to the list once more.
                        var tag = source.FieldNumber;
                        do
                        {
                            var sub = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // The null seed makes the Entity overload build a new object for each
                            // occurrence rather than merge into an existing one, so every element
                            // is distinct.
                            var entity = Read((BravoNor.Engine.Entity)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(sub, source);
                            oldVal.Add(entity);
                        } while (source.TryReadFieldHeader(tag));
                        isNew = !(oldVal == value.Entities);
                        if (isNew) { }
                        break;
                    default:
                        {
                            if (value == null)
                            {
                                value = new global::BravoNor.Engine.Components.EffectEntitiesDescriptor();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                            break;
                        }
                }
            }
            if (value == null)
            {
                value = new global::BravoNor.Engine.Components.EffectEntitiesDescriptor();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes CardGuid, LaneIndex and Executed as varint fields 1, 2 and 3. The bool goes out
        /// as 0 or 1, and all three are written even when zero or false.
        /// </summary>
        private static void Write(BravoNor.Engine.Components.ScriptedPlay _, global::ProtoBuf.ProtoWriter dest)
        {
            var __actualType = _.GetType();
            if (__actualType != typeof(BravoNor.Engine.Components.ScriptedPlay))
                ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.ScriptedPlay), __actualType);
            var val0 = _.CardGuid;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
            var val1 = _.LaneIndex;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
            var val2 = _.Executed;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val2, dest);
        }
        /// <summary>
        /// Each field sets its property, and the last occurrence wins. For example, a message
        /// holding only field 3 with value 1 sets Executed to true and leaves CardGuid and
        /// LaneIndex as constructed or as passed in.
        /// </summary>
        private static global::BravoNor.Engine.Components.ScriptedPlay Read(global::BravoNor.Engine.Components.ScriptedPlay value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.ScriptedPlay();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.CardGuid = source.ReadInt32();
                        break;
                    case 2:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.ScriptedPlay();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.LaneIndex = source.ReadInt32();
                        break;
                    case 3:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.ScriptedPlay();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.Executed = source.ReadBoolean();
                        break;
                    default:
                        {
                            if (value == null)
                            {
                                value = new global::BravoNor.Engine.Components.ScriptedPlay();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                            break;
                        }
                }
            }
            if (value == null)
            {
                value = new global::BravoNor.Engine.Components.ScriptedPlay();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes the ids unpacked, with one field-1 header per id, followed by TurnNumber,
        /// ContinuePlaying and PlayDuringSurprise. For ids [4, 9], the stream holds two field-1
        /// varints before field 2.
        /// </summary>
        private static void Write(BravoNor.Engine.Components.OrderedScriptedPlays _, global::ProtoBuf.ProtoWriter dest)
        {
            var __actualType = _.GetType();
            if (__actualType != typeof(BravoNor.Engine.Components.OrderedScriptedPlays))
                ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.OrderedScriptedPlays), __actualType);

            // A null list leaves field 1 out entirely, the same output as an empty list.
            if (_.ScriptedPlayEntities != null)
                foreach (var val0 in _.ScriptedPlayEntities)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
                }
            // The three scalars after the list are written unconditionally, so zero and false
            // still appear on the wire.
            var val1 = _.TurnNumber;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
            var val2 = _.ContinuePlaying;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val2, dest);
            var val3 = _.PlayDuringSurprise;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val3, dest);
        }
        /// <summary>
        /// Reads the id list and three scalars. The scalars follow the last-one-wins rule, and ids
        /// are appended in the order they are met.
        /// </summary>
        private static global::BravoNor.Engine.Components.OrderedScriptedPlays Read(global::BravoNor.Engine.Components.OrderedScriptedPlays value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.OrderedScriptedPlays();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        var oldVal = value.ScriptedPlayEntities;
                        bool isNew = oldVal == null;
                        if (isNew)
                            oldVal = new global::System.Collections.Generic.List<int>();
                        // The writer above emits ids unpacked, but this branch also accepts a
                        // packed block, so data from an encoder that packs repeated ints reads the
                        // same way.
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var token = ProtoBuf.ProtoReader.StartSubItem(source);
                            while (ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                oldVal.Add(source.ReadInt32());
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            // Here the tag is 1, and consecutive unpacked ids are collected until
                            // a header with another number appears.
                            var tag = source.FieldNumber;
                            do
                            {
                                oldVal.Add(source.ReadInt32());
                            } while (source.TryReadFieldHeader(tag));
                        }
                        isNew = !(oldVal == value.ScriptedPlayEntities);
                        if (isNew) { }
                        break;
                    case 2:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.OrderedScriptedPlays();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.TurnNumber = source.ReadInt32();
                        break;
                    case 3:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.OrderedScriptedPlays();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.ContinuePlaying = source.ReadBoolean();
                        break;
                    case 4:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.OrderedScriptedPlays();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.PlayDuringSurprise = source.ReadBoolean();
                        break;
                    default:
                        {
                            if (value == null)
                            {
                                value = new global::BravoNor.Engine.Components.OrderedScriptedPlays();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                            break;
                        }
                }
            }
            if (value == null)
            {
                value = new global::BravoNor.Engine.Components.OrderedScriptedPlays();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Maps each RarityValue member by name to a fixed wire number instead of casting it. R0 is
        /// written as 4, after R4 as 3. Changing any number here changes the format of stored data,
        /// and the change must be mirrored in the Read below.
        /// </summary>
        private static void Write(BravoNor.Engine.Components.Rarity _, global::ProtoBuf.ProtoWriter dest)
        {
            var __actualType = _.GetType();
            if (__actualType != typeof(BravoNor.Engine.Components.Rarity))
                ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.Rarity), __actualType);
            RarityValue val0 = _.Value;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (val0)
            {
                case RarityValue.R1:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case RarityValue.R2:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case RarityValue.R3:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case RarityValue.R4:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case RarityValue.R0:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                    break;
                case RarityValue.Event:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                    break;
                default:
                    // Any value outside the six named members, such as an arbitrary int cast to
                    // RarityValue, reaches ThrowEnumException instead of being written as a number
                    // Read could not map back.
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val0);
                    break;
            }
        }
        /// <summary>
        /// Inverse of the table in Write, so wire 4 becomes R0 and wire 5 becomes Event. Field 1 is
        /// the only known field, and the instance is created lazily as in the other readers.
        /// </summary>
        private static global::BravoNor.Engine.Components.Rarity Read(global::BravoNor.Engine.Components.Rarity value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.Rarity();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // The enum arrives as a plain int32 varint, and the switch below
                        // translates it back by value rather than by cast.
                        int enumValue = source.ReadInt32();
                        switch (enumValue)
                        {
                            case (int)0:
                                value.Value = RarityValue.R1;
                                break;
                            case (int)1:
                                value.Value = RarityValue.R2;
                                break;
                            case (int)2:
                                value.Value = RarityValue.R3;
                                break;
                            case (int)3:
                                value.Value = RarityValue.R4;
                                break;
                            case (int)4:
                                value.Value = RarityValue.R0;
                                break;
                            case (int)5:
                                value.Value = RarityValue.Event;
                                break;
                            default:
                                // A wire number outside 0 to 5 is rejected here, so an unfamiliar
                                // rarity fails the read rather than being skipped or defaulted.
                                source.ThrowEnumException(typeof(BravoNor.Engine.Components.RarityValue), enumValue);
                                break;
                        }
                        break;
                    default:
                        {
                            if (value == null)
                            {
                                value = new global::BravoNor.Engine.Components.Rarity();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                            break;
                        }
                }
            }
            if (value == null)
            {
                value = new global::BravoNor.Engine.Components.Rarity();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes TurnNumber and LaneIndex as varints, then LaneType through a name-to-number table
        /// from Highground at 0 to None at 3. AssetId follows as a length-delimited string.
        /// </summary>
        private static void Write(BravoNor.Engine.Components.CreateLane _, global::ProtoBuf.ProtoWriter dest)
        {
            var __actualType = _.GetType();
            if (__actualType != typeof(BravoNor.Engine.Components.CreateLane))
                ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.CreateLane), __actualType);
            var val0 = _.TurnNumber;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
            var val1 = _.LaneIndex;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
            LaneType val2 = _.LaneType;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            // As with RarityValue, these wire numbers are fixed per member name and must stay in
            // step with the reader's switch in CreateLane's Read.
            switch (val2)
            {
                case LaneType.Highground:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case LaneType.Grass:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case LaneType.Water:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case LaneType.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val2);
                    break;
            }

            {
                string __fld3 = _.AssetId;
                // A null AssetId leaves field 4 out, so on reading AssetId keeps whatever the new
                // or passed-in instance holds. An empty string is still written and reads back as
                // empty.
                if (__fld3 != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(__fld3, dest);
                }
            }
        }
        /// <summary>
        /// Mirrors the Write above, field by field, with the last-one-wins rule for every scalar.
        /// </summary>
        private static global::BravoNor.Engine.Components.CreateLane Read(global::BravoNor.Engine.Components.CreateLane value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.CreateLane();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.TurnNumber = source.ReadInt32();
                        break;
                    case 2:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.CreateLane();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.LaneIndex = source.ReadInt32();
                        break;
                    case 3:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.CreateLane();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // Wire 3 maps to the member LaneType.None and is not the same as a missing
                        // field 3. When field 3 is absent, LaneType is left as constructed.
                        int enumValue = source.ReadInt32();
                        switch (enumValue)
                        {
                            case (int)0:
                                value.LaneType = LaneType.Highground;
                                break;
                            case (int)1:
                                value.LaneType = LaneType.Grass;
                                break;
                            case (int)2:
                                value.LaneType = LaneType.Water;
                                break;
                            case (int)3:
                                value.LaneType = LaneType.None;
                                break;
                            default:
                                // A LaneType number outside 0 to 3 is rejected rather than mapped
                                // to a fallback member.
                                source.ThrowEnumException(typeof(BravoNor.Engine.Components.LaneType), enumValue);
                                break;
                        }
                        break;
                    case 4:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.CreateLane();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // ReadString decodes the length-delimited bytes as a string, and a
                        // repeated field 4 replaces the earlier AssetId.
                        value.AssetId = source.ReadString();
                        break;
                    default:
                        {
                            if (value == null)
                            {
                                value = new global::BravoNor.Engine.Components.CreateLane();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                            break;
                        }
                }
            }
            if (value == null)
            {
                value = new global::BravoNor.Engine.Components.CreateLane();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes the single AbilityGroupId as varint field 1, even when it is zero.
        /// </summary>
        private static void Write(BravoNor.Engine.Components.EffectEntityGrouping _, global::ProtoBuf.ProtoWriter dest)
        {
            var __actualType = _.GetType();
            if (__actualType != typeof(BravoNor.Engine.Components.EffectEntityGrouping))
                ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.EffectEntityGrouping), __actualType);
            var val0 = _.AbilityGroupId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
        }
        /// <summary>
        /// Reads AbilityGroupId from field 1, and skips any other field after creating the
        /// instance.
        /// </summary>
        private static global::BravoNor.Engine.Components.EffectEntityGrouping Read(global::BravoNor.Engine.Components.EffectEntityGrouping value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.EffectEntityGrouping();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.AbilityGroupId = source.ReadInt32();
                        break;
                    default:
                        {
                            if (value == null)
                            {
                                value = new global::BravoNor.Engine.Components.EffectEntityGrouping();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                            break;
                        }
                }
            }
            if (value == null)
            {
                value = new global::BravoNor.Engine.Components.EffectEntityGrouping();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes CardGuid as field 1, PlayerQuery as a nested message in field 2 when it is not
        /// null, and TurnNumber as field 3. The nested contents come from the Write overload
        /// matching PlayerQuery's declared type.
        /// </summary>
        private static void Write(BravoNor.Engine.Components.MoveCardToTopOfDeck _, global::ProtoBuf.ProtoWriter dest)
        {
            var __actualType = _.GetType();
            if (__actualType != typeof(BravoNor.Engine.Components.MoveCardToTopOfDeck))
                ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.MoveCardToTopOfDeck), __actualType);
            var val0 = _.CardGuid;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val0, dest);

            {
                var __fld1 = _.PlayerQuery;
                // A null PlayerQuery omits field 2 entirely, so on reading the property keeps its
                // constructed value.
                if (__fld1 != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(__fld1, dest);
                    Write(__fld1, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
            var val1 = _.TurnNumber;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
        }
        /// <summary>
        /// Reads CardGuid, the nested PlayerQuery and TurnNumber. Each scalar follows the
        /// last-one-wins rule, while the nested message merges, as described below.
        /// </summary>
        private static global::BravoNor.Engine.Components.MoveCardToTopOfDeck Read(global::BravoNor.Engine.Components.MoveCardToTopOfDeck value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.MoveCardToTopOfDeck();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.CardGuid = source.ReadInt32();
                        break;
                    case 2:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.MoveCardToTopOfDeck();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            global::ProtoBuf.SubItemToken __pass_token = default(global::ProtoBuf.SubItemToken);
                            // The current PlayerQuery is passed as the seed, so a second field-2
                            // entry merges into the object from the first instead of replacing it,
                            // following protobuf's rule for repeated embedded messages.
                            var __tmp = value.PlayerQuery;
                            __pass_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var __read = Read(__tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(__pass_token, source);
                            // The property is replaced only when the nested read returns an
                            // object, so a null result keeps the existing PlayerQuery.
                            if (__read != null)
                                value.PlayerQuery = __read;
                        }
                        break;
                    case 3:
                        if (value == null)
                        {
                            value = new global::BravoNor.Engine.Components.MoveCardToTopOfDeck();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.TurnNumber = source.ReadInt32();
                        break;
                    default:
                        {
                            if (value == null)
                            {
                                value = new global::BravoNor.Engine.Components.MoveCardToTopOfDeck();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                            break;
                        }
                }
            }
            if (value == null)
            {
                value = new global::BravoNor.Engine.Components.MoveCardToTopOfDeck();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
    }

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
