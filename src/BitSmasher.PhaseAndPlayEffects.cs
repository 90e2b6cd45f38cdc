public sealed partial class BitSmasher : global::ProtoBuf.Meta.TypeModel
{
        /// <summary>
        /// Rebuilds a MoveToDiscardPileEffect from the reader's current message. When value is
        /// null, the instance is created lazily: either when the first field header arrives or, for
        /// an empty message, after the loop. When the caller passes an instance, fields are set on
        /// it in place, so reading a second message into the same object merges over the first.
        /// </summary>
        private static global::BravoNor.Engine.Effects.MoveToDiscardPileEffect Read(global::BravoNor.Engine.Effects.MoveToDiscardPileEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader yields 0 at the end of the current message or sub-item, which ends
            // the loop. Each pass handles exactly one field, in whatever order the fields appear
            // in the payload.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // Creation is repeated in every branch so the object exists before a
                        // property is set, whichever field comes first. NoteObject registers the
                        // new instance with the reader.
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.MoveToDiscardPileEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Field 1 is read as a varint. If it appears more than once, the later
                        // value overwrites the earlier.
                        value.DiscardPileId = source.ReadInt32();
                        continue;
                    default:
                        // An unknown field number still forces an instance into existence.
                        // SkipField then consumes that field's payload according to its wire type,
                        // so the next header is read from the correct position.
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.MoveToDiscardPileEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            // Reached only when no instance was passed in and the message held no fields, because
            // any field would have created one. A zero-length payload therefore yields a
            // default-constructed effect rather than null.
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.MoveToDiscardPileEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// No members of MulliganEffect are serialized here, so a value that passes the guard
        /// produces an empty message body.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.MulliganEffect value, global::ProtoBuf.ProtoWriter dest)
        {
            // This compares the exact runtime type, not assignability. A class derived from
            // MulliganEffect is passed to ThrowUnexpectedSubtype, since this method has no
            // encoding for any extra state it might carry.
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.MulliganEffect))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.MulliganEffect), value.GetType());
        }

        /// <summary>
        /// No field numbers are recognised, so every header goes to the default branch and is
        /// skipped. The payload never changes the object; the result is the passed-in instance or a
        /// fresh one.
        /// </summary>
        private static global::BravoNor.Engine.Effects.MulliganEffect Read(global::BravoNor.Engine.Effects.MulliganEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.MulliganEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.MulliganEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Same exact-type guard as the other field-less effects; nothing is written after it.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.MulliganPhaseEndEffect value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.MulliganPhaseEndEffect))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.MulliganPhaseEndEffect), value.GetType());
        }

        /// <summary>
        /// Like the other field-less readers, this consumes and discards every field and returns an
        /// instance in all cases where it completes.
        /// </summary>
        private static global::BravoNor.Engine.Effects.MulliganPhaseEndEffect Read(global::BravoNor.Engine.Effects.MulliganPhaseEndEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.MulliganPhaseEndEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.MulliganPhaseEndEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Guards the exact type only; a valid MulliganPhaseStartEffect is written as an empty
        /// body.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.MulliganPhaseStartEffect value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.MulliganPhaseStartEffect))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.MulliganPhaseStartEffect), value.GetType());
        }

        /// <summary>
        /// Every field is skipped; an empty or unknown-only message yields a new default
        /// MulliganPhaseStartEffect when none was passed in.
        /// </summary>
        private static global::BravoNor.Engine.Effects.MulliganPhaseStartEffect Read(global::BravoNor.Engine.Effects.MulliganPhaseStartEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.MulliganPhaseStartEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.MulliganPhaseStartEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Encodes PhaseEffect&lt;PlantMainPhaseStartRecord&gt; polymorphically. The one subtype
        /// handled, PlantMainPhaseStartEffect, is nested as field 1 inside a length-prefixed
        /// sub-message. The base type itself contributes no fields.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlantMainPhaseStartRecord> value, global::ProtoBuf.ProtoWriter dest)
        {
            global::BravoNor.Engine.Effects.PlantMainPhaseStartEffect t = value as global::BravoNor.Engine.Effects.PlantMainPhaseStartEffect;
            if (t != null)
            {
                // The wire type String marks the field as length-delimited. StartSubItem reserves
                // room for the length, and EndSubItem after the nested Write fills it in, so the
                // two calls must tightly bracket that Write.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(t, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                // Returning here bypasses the exact-type check below, which would otherwise treat
                // the subtype as unexpected.
                return;
            }
            // Any runtime type other than the base or PlantMainPhaseStartEffect, such as another
            // subclass, is reported here. An instance of exactly the base type passes and produces
            // an empty body.
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlantMainPhaseStartRecord>))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlantMainPhaseStartRecord>), value.GetType());
        }

        /// <summary>
        /// Mirrors the write: field 1 carries the nested subtype message, and reading it decides
        /// the concrete class of the result.
        /// </summary>
        private static global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlantMainPhaseStartRecord> Read(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlantMainPhaseStartRecord> value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // Only a non-null instance of some other class needs replacing. When
                            // value is null this block is skipped, the cast below yields null, and
                            // the nested Read creates the subtype itself.
                            if ((object)value != null && !(value is global::BravoNor.Engine.Effects.PlantMainPhaseStartEffect))
                            {
                                var created = new global::BravoNor.Engine.Effects.PlantMainPhaseStartEffect();
                                global::ProtoBuf.ProtoReader.NoteObject(created, source);
                                // The newly created subtype instance and the existing value are
                                // both handed to ProtoReader.Merge, and its result becomes value
                                // before the cast below.
                                value = (global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlantMainPhaseStartRecord>)global::ProtoBuf.ProtoReader.Merge(source, value, created);
                            }
                            global::BravoNor.Engine.Effects.PlantMainPhaseStartEffect t = (global::BravoNor.Engine.Effects.PlantMainPhaseStartEffect)value;
                            // Confines the nested Read to the sub-message's length. EndSubItem
                            // then returns the reader to the enclosing message, so the outer loop
                            // resumes after the nested block.
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // The nested Read may return a different object than t (for example, a
                            // new one when t was null), so value is reassigned from its result.
                            value = Read(t, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            continue;
                        }
                    default:
                        // The generic base type is never constructed here. If no instance exists
                        // when an unrecognised field arrives, ThrowCannotCreateInstance is called
                        // with the base type before the field is skipped.
                        if ((object)value == null) { ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlantMainPhaseStartRecord>)); value = null; }
                        source.SkipField();
                        continue;
                }
            }
            // A message lacking field 1 with no value passed in ends here, so an empty payload
            // does not silently become a base-type instance.
            if ((object)value == null) { ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlantMainPhaseStartRecord>)); value = null; }
            return value;
        }

        /// <summary>
        /// Writes three fields in a fixed order: PlayerId as field 1, one field 2 per selected
        /// target, then OrderInTargetLocation as field 3.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.PlayCardEffect value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.PlayCardEffect))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.PlayCardEffect), value.GetType());
            // PlayerId is cast to int and written unconditionally, zero included. Under protobuf's
            // varint encoding a negative int such as -1 takes ten bytes.
            int num = (int)value.PlayerId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            // A null list and an empty list both emit no field 2 entries, so the reader cannot
            // tell them apart.
            global::System.Collections.Generic.List<int> numList = value.SelectedTargetIds;
            if (numList != null)
            {
                global::System.Collections.Generic.List<int> list = numList;
                // Unpacked form, with a header per element and list order preserved. Targets [4,
                // 7] become header 2, value 4, header 2, value 7.
                for (int index = 0; index < list.Count; ++index)
                {
                    int num2 = list[index];
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
                }
            }
            // Written after the list and even when zero; the reader accepts the fields in any
            // order.
            int num3 = value.OrderInTargetLocation;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }

        /// <summary>
        /// Fields may arrive in any order, and the instance is created by whichever comes first.
        /// Repeated scalar fields keep their last value, while field 2 accumulates.
        /// </summary>
        private static global::BravoNor.Engine.Effects.PlayCardEffect Read(global::BravoNor.Engine.Effects.PlayCardEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.PlayCardEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.PlayerId = source.ReadInt32();
                        continue;
                    case 2:
                        {
                            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.PlayCardEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                            // Values are appended rather than replacing anything. They go onto the
                            // list SelectedTargetIds already holds, or onto a fresh local list
                            // when that property is null.
                            global::System.Collections.Generic.List<int> list = value.SelectedTargetIds;
                            var oldList = list;
                            if (list == null)
                            {
                                list = new global::System.Collections.Generic.List<int>();
                            }
                            // Also accepts the packed encoding: one length-delimited block of
                            // varints, read until HasSubValue reports the block is exhausted. For
                            // a block holding 4 and 7, two Adds run before EndSubItem returns to
                            // the outer message.
                            if (source.WireType == global::ProtoBuf.WireType.String)
                            {
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                    list.Add(source.ReadInt32());
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }
                            else
                            {
                                // Unpacked form: the value for the header already read is taken
                                // first. TryReadFieldHeader then consumes the next header only if
                                // it repeats this field number, gathering consecutive entries in
                                // one pass. A different header is left for the outer loop.
                                int fieldNumber = source.FieldNumber;
                                do
                                {
                                    list.Add(source.ReadInt32());
                                } while (source.TryReadFieldHeader(fieldNumber));
                            }

                            oldList = ((object)oldList == (object)list ? null : list);
                            if (oldList != null) { }
                            continue;
                        }
                    case 3:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.PlayCardEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Field 3 overwrites OrderInTargetLocation; a duplicate keeps the last
                        // value read.
                        value.OrderInTargetLocation = source.ReadInt32();
                        continue;
                    default:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.PlayCardEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            // No fields at all and no value passed in yields a default PlayCardEffect, whose list
            // state depends only on its constructor.
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.PlayCardEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Same polymorphic scheme as the plant main-phase writer, for
        /// PhaseEffect&lt;PlayerPhaseEndRecord&gt;, with PlayerPhaseEndEffect nested as field 1.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlayerPhaseEndRecord> value, global::ProtoBuf.ProtoWriter dest)
        {
            global::BravoNor.Engine.Effects.PlayerPhaseEndEffect t = value as global::BravoNor.Engine.Effects.PlayerPhaseEndEffect;
            if (t != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(t, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                // Skips the exact-type check so the handled subtype is not reported as unexpected.
                return;
            }
            // Any subclass other than PlayerPhaseEndEffect reaches ThrowUnexpectedSubtype; the
            // exact base type writes an empty body.
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlayerPhaseEndRecord>))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlayerPhaseEndRecord>), value.GetType());
        }

        /// <summary>
        /// Field 1 selects PlayerPhaseEndEffect as the concrete result; other fields are skipped.
        /// </summary>
        private static global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlayerPhaseEndRecord> Read(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlayerPhaseEndRecord> value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // A null value skips this block, and the nested Read creates the
                            // subtype from a null argument.
                            if ((object)value != null && !(value is global::BravoNor.Engine.Effects.PlayerPhaseEndEffect))
                            {
                                // The new subtype instance is registered, then ProtoReader.Merge
                                // receives it together with the existing value, and value takes
                                // Merge's result.
                                var created = new global::BravoNor.Engine.Effects.PlayerPhaseEndEffect();
                                global::ProtoBuf.ProtoReader.NoteObject(created, source);
                                value = (global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlayerPhaseEndRecord>)global::ProtoBuf.ProtoReader.Merge(source, value, created);
                            }
                            global::BravoNor.Engine.Effects.PlayerPhaseEndEffect t = (global::BravoNor.Engine.Effects.PlayerPhaseEndEffect)value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Reassigned because the nested Read may return a different object
                            // from t.
                            value = Read(t, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            continue;
                        }
                    default:
                        // No base-type instance is ever constructed here; with value still null,
                        // ThrowCannotCreateInstance is called before skipping.
                        if ((object)value == null) { ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlayerPhaseEndRecord>)); value = null; }
                        source.SkipField();
                        continue;
                }
            }
            // Reached with null only when field 1 never appeared and no instance was supplied.
            if ((object)value == null) { ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlayerPhaseEndRecord>)); value = null; }
            return value;
        }

        /// <summary>
        /// Writes one field: RecordType as a type name in length-delimited field 1.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.GenericMessageEffect value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.GenericMessageEffect))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.GenericMessageEffect), value.GetType());
            global::System.Type runtimeType = value.RecordType;
            // A null RecordType omits field 1 entirely, so the reader leaves RecordType as the
            // instance already has it.
            if (runtimeType != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                // WriteType writes the Type as a string; the reading side must be able to resolve
                // that same name back to a Type.
                global::ProtoBuf.ProtoWriter.WriteType(runtimeType, dest);
            }
        }

        private static global::BravoNor.Engine.Effects.GenericMessageEffect Read(global::BravoNor.Engine.Effects.GenericMessageEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.GenericMessageEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                            // ReadType converts the string back into a Type. A null result is
                            // ignored, keeping any RecordType already on the instance.
                            global::System.Type recordType = source.ReadType();
                            if (recordType != null) value.RecordType = recordType;
                            continue;
                        }
                    default:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.GenericMessageEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.GenericMessageEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Field-less effect: only the exact-type guard runs.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.SuperblockPhaseEndEffect value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.SuperblockPhaseEndEffect))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.SuperblockPhaseEndEffect), value.GetType());
        }

        /// <summary>
        /// All fields are skipped; the result is the passed-in or a new default instance.
        /// </summary>
        private static global::BravoNor.Engine.Effects.SuperblockPhaseEndEffect Read(global::BravoNor.Engine.Effects.SuperblockPhaseEndEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.SuperblockPhaseEndEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.SuperblockPhaseEndEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Writes DrawnCardId as field 1 and HandId as field 2, each cast to int and written
        /// unconditionally, so zero values still occupy bytes.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect), value.GetType());
            int num = (int)value.DrawnCardId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            int num2 = (int)value.HandId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        private static global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect Read(global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // A repeated field 1 overwrites DrawnCardId with the later value.
                        value.DrawnCardId = source.ReadInt32();
                        continue;
                    case 2:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // HandId may arrive before DrawnCardId; the first field seen creates the
                        // instance.
                        value.HandId = source.ReadInt32();
                        continue;
                    default:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Field-less effect: only the exact-type guard runs.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.TriggeredAbilityEndEffect value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.TriggeredAbilityEndEffect))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.TriggeredAbilityEndEffect), value.GetType());
        }

        /// <summary>
        /// Every field is skipped, so TriggeredAbilityEndEffect round-trips as an empty message.
        /// </summary>
        private static global::BravoNor.Engine.Effects.TriggeredAbilityEndEffect Read(global::BravoNor.Engine.Effects.TriggeredAbilityEndEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.TriggeredAbilityEndEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.TriggeredAbilityEndEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Same polymorphic scheme for PhaseEffect&lt;ZombieMainPhaseStartRecord&gt;:
        /// ZombieMainPhaseStartEffect is nested as field 1 in a length-prefixed sub-message.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieMainPhaseStartRecord> value, global::ProtoBuf.ProtoWriter dest)
        {
            global::BravoNor.Engine.Effects.ZombieMainPhaseStartEffect t = value as global::BravoNor.Engine.Effects.ZombieMainPhaseStartEffect;
            if (t != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(t, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                return;
            }
            // Other subclasses reach ThrowUnexpectedSubtype; the exact base type writes nothing.
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieMainPhaseStartRecord>))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieMainPhaseStartRecord>), value.GetType());
        }

        /// <summary>
        /// Field 1 carries the nested ZombieMainPhaseStartEffect and fixes the concrete class of
        /// the result.
        /// </summary>
        private static global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieMainPhaseStartRecord> Read(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieMainPhaseStartRecord> value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // An existing instance of a different class is replaced through
                            // ProtoReader.Merge into a new ZombieMainPhaseStartEffect; a null
                            // value goes straight to the nested Read.
                            if ((object)value != null && !(value is global::BravoNor.Engine.Effects.ZombieMainPhaseStartEffect))
                            {
                                var created = new global::BravoNor.Engine.Effects.ZombieMainPhaseStartEffect();
                                global::ProtoBuf.ProtoReader.NoteObject(created, source);
                                value = (global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieMainPhaseStartRecord>)global::ProtoBuf.ProtoReader.Merge(source, value, created);
                            }
                            global::BravoNor.Engine.Effects.ZombieMainPhaseStartEffect t = (global::BravoNor.Engine.Effects.ZombieMainPhaseStartEffect)value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // The nested Read is bounded by the sub-item token, and its return
                            // value replaces value.
                            value = Read(t, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            continue;
                        }
                    default:
                        // With no instance yet, ThrowCannotCreateInstance is called for the
                        // abstract-looking base before the unknown field is skipped.
                        if ((object)value == null) { ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieMainPhaseStartRecord>)); value = null; }
                        source.SkipField();
                        continue;
                }
            }
            // An empty payload with no supplied value ends here rather than returning a base
            // instance.
            if ((object)value == null) { ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieMainPhaseStartRecord>)); value = null; }
            return value;
        }

        /// <summary>
        /// Field-less: only the exact-type guard runs, producing an empty body.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.PlaySuperblockCardEffect value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.PlaySuperblockCardEffect))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.PlaySuperblockCardEffect), value.GetType());
        }

        /// <summary>
        /// Every field is skipped; returns the supplied or a new default PlaySuperblockCardEffect.
        /// </summary>
        private static global::BravoNor.Engine.Effects.PlaySuperblockCardEffect Read(global::BravoNor.Engine.Effects.PlaySuperblockCardEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.PlaySuperblockCardEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.PlaySuperblockCardEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Writes AbilityGroupId as field 1 and OriginalSourceId as field 2, both cast to int and
        /// written even when zero.
        /// </summary>
        private static void Write(global::BravoNor.Engine.Effects.RedirectAbilityStartEffect value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::BravoNor.Engine.Effects.RedirectAbilityStartEffect))
                ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Effects.RedirectAbilityStartEffect), value.GetType());
            int num = (int)value.AbilityGroupId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            int num2 = (int)value.OriginalSourceId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        /// <summary>
        /// Reads the two id fields in any order, skipping unknown ones, and creates the instance on
        /// the first header.
        /// </summary>
        private static global::BravoNor.Engine.Effects.RedirectAbilityStartEffect Read(global::BravoNor.Engine.Effects.RedirectAbilityStartEffect value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.RedirectAbilityStartEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // A duplicate field 1 keeps the last value read.
                        value.AbilityGroupId = source.ReadInt32();
                        continue;
                    case 2:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.RedirectAbilityStartEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // OriginalSourceId is set independently of AbilityGroupId; a message
                        // carrying only one leaves the other at its existing or default value.
                        value.OriginalSourceId = source.ReadInt32();
                        continue;
                    default:
                        if ((object)value == null) { value = new global::BravoNor.Engine.Effects.RedirectAbilityStartEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        continue;
                }
            }
            // No fields and no supplied instance yields a default RedirectAbilityStartEffect.
            if ((object)value == null) { value = new global::BravoNor.Engine.Effects.RedirectAbilityStartEffect(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }
}
