/*
 * Hand-written protobuf-net serialization routines for several game component types, living in a
 * TypeModel subclass. Each type gets a Write that rejects any runtime subtype it does not handle,
 * then emits its fields with numbered headers, and a Read that loops over incoming field headers
 * until the message ends. Read creates the object lazily on its first field, records it with the
 * reader via NoteObject, skips unknown field numbers, and still returns a fresh instance for an
 * empty message. Nested messages are framed with StartSubItem/EndSubItem, and dictionaries travel
 * as repeated key/value sub-messages handled by KeyValuePair overloads. Repeated integers are
 * written one header per element, but Read accepts both that form and the packed form.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using System;
using System.Collections.Generic;

public sealed partial class BitSmasher : TypeModel
{
    /// <summary>
    /// Writes an Armor as at most one field: ArmorAmount as a length-delimited sub-message under
    /// field 1.
    /// </summary>
    private static void Write(Armor obj, ProtoWriter dest)
    {
        // Only the exact Armor type is accepted; a derived instance throws instead of being
        // written with its extra state silently dropped.
        if (obj.GetType() != typeof(Armor))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Armor), obj.GetType());
        }
        ModifiableInt armorAmount = obj.ArmorAmount;
        // A null ArmorAmount writes nothing at all, so reading the result back leaves ArmorAmount
        // at whatever a new Armor holds.
        if (armorAmount == null)
        {
            return;
        }
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        // The header, start token and end token must stay paired in this order so the writer can
        // fill in the sub-message length.
        SubItemToken token = ProtoWriter.StartSubItem(armorAmount, dest);
        Write(armorAmount, dest);
        ProtoWriter.EndSubItem(token, dest);
    }

    /// <summary>
    /// Reads an Armor, merging into obj when one is passed and otherwise creating one on the first
    /// field seen; field 1 is ArmorAmount and every other field is skipped.
    /// </summary>
    private static Armor Read(Armor obj, ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            if (fieldNumber != 1)
            {
                if (obj == null)
                {
                    Armor obj2 = new Armor();
                    // The new instance is recorded with the reader as soon as it exists, before
                    // any of its fields are read.
                    ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.SkipField();
            }
            else
            {
                if (obj == null)
                {
                    Armor obj3 = new Armor();
                    ProtoReader.NoteObject(obj3, source);
                    obj = obj3;
                }
                // The existing ArmorAmount is handed to the nested Read so incoming values merge
                // into it rather than replacing it.
                ModifiableInt value = obj.ArmorAmount;
                SubItemToken token = ProtoReader.StartSubItem(source);
                ModifiableInt modifiableInt = Read(value, source);
                ProtoReader.EndSubItem(token, source);
                ModifiableInt obj4 = modifiableInt;
                // The property is only assigned when the nested Read returned an object, so a null
                // result keeps the previous value.
                if (obj4 != null)
                {
                    obj.ArmorAmount = obj4;
                }
            }
        }
        // An empty message never enters the loop body, so this guarantees a non-null Armor is
        // returned even with zero fields.
        if (obj == null)
        {
            Armor obj5 = new Armor();
            ProtoReader.NoteObject(obj5, source);
            obj = obj5;
        }
        return obj;
    }



    /// <summary>
    /// Writes KilledACard as field 1 and each PotentialVictims entry as its own field 2 varint.
    /// </summary>
    private static void Write(LaneCombatHistory obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(LaneCombatHistory))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(LaneCombatHistory), obj.GetType());
        }
        var KilledACardValue = obj.KilledACard;
        // KilledACard is written unconditionally, so false still costs a header and a byte.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(KilledACardValue, dest);
        var PotentialVictimsValue = obj.PotentialVictims;
        // Returning here after field 1 means a null list writes nothing for field 2, while an
        // empty list also writes nothing because the loop has no elements.
        if (PotentialVictimsValue == null) return;
        var __pbn__PotentialVictims = PotentialVictimsValue;
        {
            var tmp = __pbn__PotentialVictims;
            foreach (var val in tmp)
            {
                // Elements are written unpacked: a list of [3, 5] produces two separate field 2
                // headers, each followed by one varint.
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }
    }

    /// <summary>
    /// Reads a LaneCombatHistory: field 1 is KilledACard, field 2 is PotentialVictims, and any
    /// other field number is skipped.
    /// </summary>
    private static LaneCombatHistory Read(LaneCombatHistory obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num == 2)
                {
                    if (obj == null)
                    {
                        var obj2 = new LaneCombatHistory();
                        ProtoReader.NoteObject(obj2, source);
                        obj = obj2;
                    }
                    // list2 keeps the original reference so the code can later tell whether a new
                    // list had to be created.
                    List<int> list = obj.PotentialVictims;
                    List<int> list2 = list;
                    if (list == null)
                    {
                        list = new List<int>();
                    }
                    // A length-delimited wire type means the packed form, where one header and
                    // length precede all the varints of the sub-item.
                    if (source.WireType == WireType.String)
                    {
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // HasSubValue keeps returning true until the packed sub-item's length is
                        // used up, so the loop reads exactly the encoded elements.
                        while (ProtoReader.HasSubValue(WireType.Variant, source))
                        {
                            list.Add(source.ReadInt32());
                        }
                        ProtoReader.EndSubItem(token, source);
                    }
                    else
                    {
                        // In the unpacked form the first element's header has already been
                        // consumed by the outer loop, hence the do-while.
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(fieldNumber));
                    }
                    // This is non-null only when the list was created here because the property
                    // was null.
                    List<int> obj3 = ((list2 == list) ? null : list);
                    if (obj3 != null)
                    {
                    }
                }
                else
                {
                    if (obj == null)
                    {
                        var obj4 = new LaneCombatHistory();
                        ProtoReader.NoteObject(obj4, source);
                        obj = obj4;
                    }
                    source.SkipField();
                }
            }
            else
            {
                if (obj == null)
                {
                    var obj5 = new LaneCombatHistory();
                    ProtoReader.NoteObject(obj5, source);
                    obj = obj5;
                }
                // The boolean is read as a varint and assigned directly, with no merging.
                bool value = source.ReadBoolean();
                obj.KilledACard = value;
            }
        }
        if (obj == null)
        {
            var obj6 = new LaneCombatHistory();
            ProtoReader.NoteObject(obj6, source);
            obj = obj6;
        }
        return obj;
    }



    /// <summary>
    /// Writes each PotentialKillers entry as an unpacked field 1 varint; a null or empty list
    /// writes nothing.
    /// </summary>
    private static void Write(LethalDamageList obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(LethalDamageList))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(LethalDamageList), obj.GetType());
        }
        var PotentialKillersValue = obj.PotentialKillers;
        if (PotentialKillersValue == null) return;
        var __pbn__PotentialKillers = PotentialKillersValue;
        {
            var tmp = __pbn__PotentialKillers;
            foreach (var val in tmp)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
            }
        }

    }

    /// <summary>
    /// Reads a LethalDamageList; only field 1 (PotentialKillers) is recognised and all other fields
    /// are skipped.
    /// </summary>
    private static LethalDamageList Read(LethalDamageList obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (obj == null)
                {
                    var obj2 = new LethalDamageList();
                    ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.SkipField();
            }
            else
            {
                if (obj == null)
                {
                    var obj3 = new LethalDamageList();
                    ProtoReader.NoteObject(obj3, source);
                    obj = obj3;
                }
                List<int> list = obj.PotentialKillers;
                List<int> list2 = list;
                if (list == null)
                {
                    list = new List<int>();
                }
                // Both packed and unpacked encodings of field 1 are accepted, matching protobuf
                // rules for repeated scalars.
                if (source.WireType == WireType.String)
                {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source))
                    {
                        list.Add(source.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token, source);
                }
                else
                {
                    // Consecutive field 1 headers are read in one pass; a different field number
                    // drops back to the outer loop.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        list.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(fieldNumber));
                }
                // Non-null only when PotentialKillers was null and a list was created locally.
                List<int> newList = ((list2 == list) ? null : list);
                if (newList != null)
                {
                }
            }
        }
        if (obj == null)
        {
            var obj4 = new LethalDamageList();
            ProtoReader.NoteObject(obj4, source);
            obj = obj4;
        }
        return obj;
    }

    /// <summary>
    /// Writes a Player as one string field, Guid under field 1.
    /// </summary>
    private static void Write(Player obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(Player))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Player), obj.GetType());
        }
        string valueToWrite = obj.Guid;
        // A null Guid writes nothing, while an empty string still writes a header with length 0.
        if (valueToWrite == null)
        {
            return;
        }
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(valueToWrite, dest);
    }

    /// <summary>
    /// Reads a Player; field 1 sets Guid, all other fields are skipped.
    /// </summary>
    private static Player Read(Player obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (obj == null)
                {
                    var obj2 = new Player();
                    ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.SkipField();
            }
            else
            {
                if (obj == null)
                {
                    var obj3 = new Player();
                    ProtoReader.NoteObject(obj3, source);
                    obj = obj3;
                }
                string text = source.ReadString();
                // Guid is only overwritten when the reader returned a string, so a null result
                // keeps the existing value.
                if (text != null)
                {
                    obj.Guid = text;
                }
            }
        }
        if (obj == null)
        {
            var obj4 = new Player();
            ProtoReader.NoteObject(obj4, source);
            obj = obj4;
        }
        return obj;
    }

    /// <summary>
    /// Writes Rolls, a dictionary from int to bool, as one field 1 sub-message per entry; a null
    /// dictionary writes nothing.
    /// </summary>
    private static void Write(SuperBlockHistory obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(SuperBlockHistory))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(SuperBlockHistory), obj.GetType());
        }
        Dictionary<int, bool> rollsValue = obj.Rolls;
        if (rollsValue == null)
        {
            return;
        }
        var __pbn__Rolls = rollsValue;
        foreach (var val in __pbn__Rolls)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            // A null instance is passed to StartSubItem, so the entry is framed by length without
            // registering any object for it.
            SubItemToken token = ProtoWriter.StartSubItem(null, dest);
            // Each key/value pair is encoded by the KeyValuePair<int, bool> overload of Write.
            Write(val, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reads a SuperBlockHistory, adding every field 1 entry into Rolls and skipping all other
    /// fields.
    /// </summary>
    private static SuperBlockHistory Read(SuperBlockHistory obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (obj == null)
                {
                    var obj2 = new SuperBlockHistory();
                    ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.SkipField();
            }
            else
            {
                if (obj == null)
                {
                    var obj3 = new SuperBlockHistory();
                    ProtoReader.NoteObject(obj3, source);
                    obj = obj3;
                }
                Dictionary<int, bool> dictionary = obj.Rolls;
                Dictionary<int, bool> dictionary2 = dictionary;
                if (dictionary == null)
                {
                    dictionary = new Dictionary<int, bool>();
                }
                // Map entries are always length-delimited, so unlike the int lists there is no
                // packed branch here.
                int fieldNumber = source.FieldNumber;
                do
                {
                    Dictionary<int, bool> dictionary3 = dictionary;
                    // Each entry starts from a default pair, so a sub-message with missing fields
                    // yields key 0 or false.
                    KeyValuePair<int, bool> keyValuePair = default(KeyValuePair<int, bool>);
                    KeyValuePair<int, bool> obj4 = keyValuePair;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    KeyValuePair<int, bool> keyValuePair2 = Read(obj4, source);
                    ProtoReader.EndSubItem(token, source);
                    ((ICollection<KeyValuePair<int, bool>>)dictionary3).Add(keyValuePair2);
                } while (source.TryReadFieldHeader(fieldNumber));
                // Non-null only when Rolls was null and a dictionary was created locally.
                Dictionary<int, bool> obj5 = ((dictionary2 == dictionary) ? null : dictionary);
                if (obj5 != null)
                {
                }
            }
        }
        if (obj == null)
        {
            var obj6 = new SuperBlockHistory();
            ProtoReader.NoteObject(obj6, source);
            obj = obj6;
        }
        return obj;
    }

    /// <summary>
    /// Writes each TargetIds entry as an unpacked field 1 varint; a null or empty list writes
    /// nothing.
    /// </summary>
    private static void Write(MinHealthSource obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(MinHealthSource))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(MinHealthSource), obj.GetType());
        }
        List<int> targetIdsValue = obj.TargetIds;
        if (targetIdsValue == null)
        {
            return;
        }
        var __pbn__TargetIds = targetIdsValue;
        foreach (var val in __pbn__TargetIds)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }
    }

    /// <summary>
    /// Reads a MinHealthSource; field 1 carries TargetIds in packed or unpacked form and other
    /// fields are skipped.
    /// </summary>
    private static MinHealthSource Read(MinHealthSource obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (obj == null)
                {
                    var obj2 = new MinHealthSource();
                    ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.SkipField();
            }
            else
            {
                if (obj == null)
                {
                    var obj3 = new MinHealthSource();
                    ProtoReader.NoteObject(obj3, source);
                    obj = obj3;
                }
                // When TargetIds already holds values, incoming ids are appended after them rather
                // than replacing them.
                List<int> list = obj.TargetIds;
                List<int> list2 = list;
                if (list == null)
                {
                    list = new List<int>();
                }
                if (source.WireType == WireType.String)
                {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source))
                    {
                        list.Add(source.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token, source);
                }
                else
                {
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        list.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(fieldNumber));
                }
                // Non-null only when TargetIds was null and a list was created locally.
                List<int> newList = ((list2 == list) ? null : list);
                if (newList != null)
                {
                }
            }
        }
        if (obj == null)
        {
            var obj4 = new MinHealthSource();
            ProtoReader.NoteObject(obj4, source);
            obj = obj4;
        }
        return obj;
    }

    /// <summary>
    /// Writes DestToSourceMap, keyed and valued by EffectValue, as one field 1 sub-message per
    /// entry; a null map writes nothing.
    /// </summary>
    private static void Write(EffectValueDescriptor obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(EffectValueDescriptor))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(EffectValueDescriptor), obj.GetType());
        }
        Dictionary<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue> destToSourceMapValue = obj.DestToSourceMap;
        if (destToSourceMapValue == null)
        {
            return;
        }
        var __pbn__DestToSourceMap = destToSourceMapValue;
        foreach (var val in __pbn__DestToSourceMap)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(null, dest);
            // The pair's encoding is delegated to the KeyValuePair<EffectValue, EffectValue>
            // overload.
            Write(val, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reads an EffectValueDescriptor, collecting every field 1 entry into DestToSourceMap and
    /// skipping other fields.
    /// </summary>
    private static EffectValueDescriptor Read(EffectValueDescriptor obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (obj == null)
                {
                    var obj2 = new EffectValueDescriptor();
                    ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.SkipField();
            }
            else
            {
                if (obj == null)
                {
                    var obj3 = new EffectValueDescriptor();
                    ProtoReader.NoteObject(obj3, source);
                    obj = obj3;
                }
                Dictionary<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue> dictionary = obj.DestToSourceMap;
                Dictionary<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue> dictionary2 = dictionary;
                if (dictionary == null)
                {
                    dictionary = new Dictionary<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue>();
                }
                int fieldNumber = source.FieldNumber;
                do
                {
                    Dictionary<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue> dictionary3 = dictionary;
                    // Each entry is read into a default pair, so absent key or value fields keep
                    // their default values.
                    KeyValuePair<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue> keyValuePair = default(KeyValuePair<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue>);
                    KeyValuePair<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue> obj4 = keyValuePair;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    KeyValuePair<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue> keyValuePair2 = Read(obj4, source);
                    ProtoReader.EndSubItem(token, source);
                    ((ICollection<KeyValuePair<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue>>)dictionary3).Add(keyValuePair2);
                } while (source.TryReadFieldHeader(fieldNumber));
                // Non-null only when DestToSourceMap was null and a dictionary was created
                // locally.
                Dictionary<BravoNor.Engine.Effects.EffectValue, BravoNor.Engine.Effects.EffectValue> obj5 = ((dictionary2 == dictionary) ? null : dictionary);
                if (obj5 != null)
                {
                }
            }
        }
        if (obj == null)
        {
            var obj6 = new EffectValueDescriptor();
            ProtoReader.NoteObject(obj6, source);
            obj = obj6;
        }
        return obj;
    }

    /// <summary>
    /// Writes DamageAmount as a field 1 varint, always, including zero.
    /// </summary>
    private static void Write(SplashDamage obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(SplashDamage))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(SplashDamage), obj.GetType());
        }
        int damageAmount = obj.DamageAmount;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // WriteInt32 on a varint encodes negative values with the full sign extension, so a
        // negative amount takes ten bytes.
        ProtoWriter.WriteInt32(damageAmount, dest);
    }

    /// <summary>
    /// Reads a SplashDamage; field 1 sets DamageAmount and other fields are skipped.
    /// </summary>
    private static SplashDamage Read(SplashDamage obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (obj == null)
                {
                    var obj2 = new SplashDamage();
                    ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.SkipField();
            }
            else
            {
                if (obj == null)
                {
                    var obj3 = new SplashDamage();
                    ProtoReader.NoteObject(obj3, source);
                    obj = obj3;
                }
                // The last field 1 in the stream wins if the field appears more than once.
                int damageAmount = source.ReadInt32();
                obj.DamageAmount = damageAmount;
            }
        }
        if (obj == null)
        {
            var obj4 = new SplashDamage();
            ProtoReader.NoteObject(obj4, source);
            obj = obj4;
        }
        return obj;
    }

    /// <summary>
    /// Writes a Multiplier by emitting its concrete subtype as a sub-message under a
    /// subtype-specific field number (1 to 7), then its own Divider under field 8.
    /// </summary>
    private static void Write(Multiplier obj, ProtoWriter dest)
    {
        // The checks run in this order and the first matching type wins, so a type that derives
        // from one earlier in the chain is written under the earlier field number.
        if (obj is HeroHealthMultiplier obj2)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(null, dest);
            Write(obj2, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        else if (obj is QueryMultiplier obj3)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken token2 = ProtoWriter.StartSubItem(null, dest);
            Write(obj3, dest);
            ProtoWriter.EndSubItem(token2, dest);
        }
        else if (obj is TargetAttackMultiplier obj4)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            SubItemToken token3 = ProtoWriter.StartSubItem(null, dest);
            Write(obj4, dest);
            ProtoWriter.EndSubItem(token3, dest);
        }
        else if (obj is TargetHealthMultiplier obj5)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            SubItemToken token4 = ProtoWriter.StartSubItem(null, dest);
            Write(obj5, dest);
            ProtoWriter.EndSubItem(token4, dest);
        }
        else if (obj is SunGainedMultiplier obj6)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            SubItemToken token5 = ProtoWriter.StartSubItem(null, dest);
            Write(obj6, dest);
            ProtoWriter.EndSubItem(token5, dest);
        }
        else if (obj is TargetAttackOrHealthMultiplier obj7)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            SubItemToken token6 = ProtoWriter.StartSubItem(null, dest);
            Write(obj7, dest);
            ProtoWriter.EndSubItem(token6, dest);
        }
        else
        {
            // An exact Multiplier matches none of the subtype checks and writes no subtype field;
            // any other unlisted subtype throws.
            if (obj is DrawnCardCostMultiplier obj8)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                SubItemToken token7 = ProtoWriter.StartSubItem(null, dest);
                Write(obj8, dest);
                ProtoWriter.EndSubItem(token7, dest);
            }
            else if (obj.GetType() != typeof(Multiplier))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Multiplier), obj.GetType());
            }
        }
        // Divider follows the subtype sub-message and is written for every instance: a
        // QueryMultiplier with Divider 2 yields a field 2 sub-message followed by field 8 with
        // value 2.
        int dividerValue = obj.Divider;
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
        ProtoWriter.WriteInt32(dividerValue, dest);
    }
}
