/*
 * Rebuilds a BravoNor Effect, or one of its subtypes, from a protobuf-net stream as part of the
 * BitSmasher type model. One loop reads field headers until the reader reports zero. Fields 1 to 4
 * each carry a length-delimited subtype payload that may replace obj with a NonBlockingEffect,
 * BlockingEffect, UnresolvableBlockingEffect or NullEffect, and then pass decoding to that
 * subtype's Read overload. Fields 5 and 6 pass the Data entries and the Context to the
 * KeyValuePair and EffectContext overloads, while fields 7 to 15 set scalar properties directly.
 * The same obj reference runs through every case, so later fields write onto whatever instance
 * earlier fields produced.
 */
#pragma warning disable CS1591
#pragma warning disable CS0612
#pragma warning disable CS3021
#pragma warning disable IDE1006

using global::System;
using global::System.ComponentModel;
using global::System.Diagnostics;
using global::System.Collections;
using global::System.Collections.Generic;
using global::ProtoBuf;
using global::ProtoBuf.Meta;
using Effect = global::BravoNor.Engine.Effect;

public sealed partial class BitSmasher : TypeModel
{
    /// <summary>
    /// Takes the instance to fill, which may be null, and returns the instance that was filled.
    /// Callers must use the return value, because a subtype field can swap obj for a new object.
    /// </summary>
    private static global::BravoNor.Engine.Effect Read(global::BravoNor.Engine.Effect obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader decodes the protobuf key and yields its field number, or 0 once the
        // current message or sub-item ends. For example, a key byte of 0x38 is 56, which is field
        // 7 shifted left three bits with wire type 0, so case 7 reads a varint.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        // An existing object of another Effect type cannot become a
                        // NonBlockingEffect in place, so a new NonBlockingEffect takes its place.
                        if (obj != null && !(obj is global::BravoNor.Engine.NonBlockingEffect))
                        {
                            // keep it simple!
                            global::ProtoBuf.ProtoReader oldReader = source;
                            global::BravoNor.Engine.Effect existing = obj;
                            global::BravoNor.Engine.NonBlockingEffect val = new global::BravoNor.Engine.NonBlockingEffect();
                            // The new instance is registered with the reader before the merge, so
                            // the reader tracks it as the object now being built.
                            ProtoReader.NoteObject(val, source);
                            // Merge writes out the old object and reads that data into the new
                            // one, so base fields decoded before this header carry over to the
                            // subtype instance.
                            obj = (global::BravoNor.Engine.Effect)global::ProtoBuf.ProtoReader.Merge(oldReader, existing, val);
                        };
                        // If obj was null it is still null here, so the cast yields null and the
                        // subtype overload receives null as its instance.
                        global::BravoNor.Engine.NonBlockingEffect subValue5 = (global::BravoNor.Engine.NonBlockingEffect)obj;
                        // The subtype payload is length-delimited. StartSubItem limits the reader
                        // to it, so the nested Read loop stops at its end, and EndSubItem restores
                        // the outer limit.
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.Effect tmp = (global::BravoNor.Engine.Effect)Read(subValue5, source);
                        ProtoReader.EndSubItem(token, source);
                        // Taking obj from the overload's result means later fields, such as 7 to
                        // 15, write onto the instance the subtype read returned.
                        obj = tmp;
                    };
                    break;
                // Same swap-then-read pattern as case 1, for BlockingEffect.
                case 2:
                    {
                        if (obj != null && !(obj is global::BravoNor.Engine.BlockingEffect))
                        {
                            // keep it simple!
                            global::ProtoBuf.ProtoReader oldReader = source;
                            global::BravoNor.Engine.Effect existing = obj;
                            global::BravoNor.Engine.BlockingEffect val4 = new global::BravoNor.Engine.BlockingEffect();
                            ProtoReader.NoteObject(val4, source);
                            obj = (global::BravoNor.Engine.Effect)global::ProtoBuf.ProtoReader.Merge(oldReader, existing, val4);
                        };
                        global::BravoNor.Engine.BlockingEffect subValue10 = (global::BravoNor.Engine.BlockingEffect)obj;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.Effect tmp = (global::BravoNor.Engine.Effect)Read(subValue10, source);
                        ProtoReader.EndSubItem(token, source);
                        obj = tmp;
                    };
                    break;
                // Same pattern again, for UnresolvableBlockingEffect.
                case 3:
                    {
                        if (obj != null && !(obj is global::BravoNor.Engine.UnresolvableBlockingEffect))
                        {
                            // keep it simple!
                            global::ProtoBuf.ProtoReader oldReader = source;
                            global::BravoNor.Engine.Effect existing = obj;
                            global::BravoNor.Engine.UnresolvableBlockingEffect val3 = new global::BravoNor.Engine.UnresolvableBlockingEffect();
                            ProtoReader.NoteObject(val3, source);
                            obj = (global::BravoNor.Engine.Effect)global::ProtoBuf.ProtoReader.Merge(oldReader, existing, val3);
                        };
                        global::BravoNor.Engine.UnresolvableBlockingEffect subValue9 = (global::BravoNor.Engine.UnresolvableBlockingEffect)obj;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.Effect tmp = (global::BravoNor.Engine.Effect)Read(subValue9, source);
                        ProtoReader.EndSubItem(token, source);
                        obj = tmp;
                    };
                    break;
                // Same pattern for NullEffect, whose type sits in the Effects namespace.
                case 4:
                    {
                        if (obj != null && !(obj is global::BravoNor.Engine.Effects.NullEffect))
                        {
                            // keep it simple!
                            global::ProtoBuf.ProtoReader oldReader = source;
                            global::BravoNor.Engine.Effect existing = obj;
                            global::BravoNor.Engine.Effects.NullEffect val2 = new global::BravoNor.Engine.Effects.NullEffect();
                            ProtoReader.NoteObject(val2, source);
                            obj = (global::BravoNor.Engine.Effect)global::ProtoBuf.ProtoReader.Merge(oldReader, existing, val2);
                        };
                        global::BravoNor.Engine.Effects.NullEffect subValue8 = (global::BravoNor.Engine.Effects.NullEffect)obj;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.Effect tmp = (global::BravoNor.Engine.Effect)Read(subValue8, source);
                        ProtoReader.EndSubItem(token, source);
                        obj = tmp;
                    };
                    break;
                case 5:
                    {
                        // Fields 5 to 15 and unknown fields all need an existing instance. If obj
                        // is still null here, which happens when no field 1 to 4 came first,
                        // reading stops with an exception.
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        // Entries are added to the Data collection the effect already holds.
                        global::BravoNor.Engine.EffectData subValue = ((global::BravoNor.Engine.Effect)obj).Data;
                        global::BravoNor.Engine.EffectData MyData = subValue;
                        if (subValue == default(global::BravoNor.Engine.EffectData))
                            subValue = new global::BravoNor.Engine.EffectData();
                        // Each Data entry arrives as its own field-5 record. The field number is
                        // kept so that the loop below can take consecutive entries in one pass.
                        int __kvf = source.FieldNumber;
                        // TryReadFieldHeader only advances when the next header has the same
                        // number. For example, three field-5 entries followed by field 7 add three
                        // items here, and the field-7 header is left for the outer while loop.
                        do
                        {
                            global::BravoNor.Engine.EffectData target = subValue;
                            global::System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.Effects.EffectValue, int> defaultValue12 = default;
                            global::System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.Effects.EffectValue, int> dictionaryitem = defaultValue12;
                            // Each entry is its own length-delimited sub-item, so the limit is
                            // opened and closed once per pair.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // The pair is a struct passed by value, so the entry comes only from
                            // the overload's return value, starting from an empty default pair.
                            global::System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.Effects.EffectValue, int> tmp = Read(dictionaryitem, source);
                            ProtoReader.EndSubItem(token, source);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.Effects.EffectValue, int>>)target).Add(tmp);
                        }
                        while (source.TryReadFieldHeader(__kvf));
                        // only assign if a new instance was created
                        MyData = (object)MyData == (object)subValue ? null : subValue;
                        if (MyData != null)
                        {
                        };
                    };
                    break;
                case 6:
                    {
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        // The current Context is handed to the EffectContext overload as the
                        // instance to fill, inside its own length-delimited sub-item.
                        global::BravoNor.Engine.EffectContext required = ((global::BravoNor.Engine.Effect)obj).Context;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        global::BravoNor.Engine.EffectContext tmp = (global::BravoNor.Engine.EffectContext)Read(required, source);
                        ProtoReader.EndSubItem(token, source);
                        var value = tmp;
                        if (value != null)
                        {
                        };
                    };
                    break;
                case 7:
                    {
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        // Fields 7 to 14 are plain varint int32 values written straight onto the
                        // matching property. A field that repeats overwrites the earlier value.
                        int val = source.ReadInt32();
                        ((global::BravoNor.Engine.Effect)obj).PlayerId = val;
                    };
                    break;
                case 8:
                    {
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        int val = source.ReadInt32();
                        ((global::BravoNor.Engine.Effect)obj).SourceId = val;
                    };
                    break;
                case 9:
                    {
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        // TargetId follows the same rule as PlayerId and SourceId.
                        int val2 = source.ReadInt32();
                        ((global::BravoNor.Engine.Effect)obj).TargetId = val2;
                    };
                    break;
                case 10:
                    {
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        int val3 = source.ReadInt32();
                        ((global::BravoNor.Engine.Effect)obj).EffectEntityId = val3;
                    };
                    break;
                case 11:
                    {
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        // A value of 0 from the stream is assigned like any other, so zero is not
                        // treated as "absent" here.
                        int val20 = source.ReadInt32();
                        ((global::BravoNor.Engine.Effect)obj).SecondaryTargetId = val20;
                    };
                    break;
                case 12:
                    {
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        // AdditionalTargetSourceId uses the same int32 assignment.
                        int val21 = source.ReadInt32();
                        ((global::BravoNor.Engine.Effect)obj).AdditionalTargetSourceId = val21;
                    };
                    break;
                case 13:
                    {
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        int val4 = source.ReadInt32();
                        ((global::BravoNor.Engine.Effect)obj).EffectGroupId = val4;
                    };
                    break;
                case 14:
                    {
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        // SortingIndex uses the same int32 assignment.
                        int val5 = source.ReadInt32();
                        ((global::BravoNor.Engine.Effect)obj).SortingIndex = val5;
                    };
                    break;
                case 15:
                    {
                        if (obj == default(global::BravoNor.Engine.Effect))
                            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                        // The flag is read as a varint boolean and assigned directly.
                        bool val6 = source.ReadBoolean();
                        ((global::BravoNor.Engine.Effect)obj).RequiresTargetValidation = val6;
                    };
                    break;
                default:
                    // The null check comes before the skip, so even an unrecognised field fails
                    // when no instance exists yet.
                    if (obj == default(global::BravoNor.Engine.Effect))
                        ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
                    // SkipField uses the wire type from the header to step over the unknown value,
                    // so newer fields do not break the loop.
                    source.SkipField();
                    break;
            }
        }
        // An empty message read with a null obj ends here with an exception, so this method never
        // returns null.
        if (obj == default(global::BravoNor.Engine.Effect))
            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Effect));
        // The returned object may differ from the one passed in when fields 1 to 4 swapped the
        // instance.
        return obj;
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0612
#pragma warning restore CS3021
#pragma warning restore IDE1006
