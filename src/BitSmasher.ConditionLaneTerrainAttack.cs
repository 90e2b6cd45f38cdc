/*
 * Converts engine components (conditions, lanes, terrain, damage descriptors, active target lists
 * and attacks) to and from protocol buffer wire format through protobuf-net's ProtoWriter and
 * ProtoReader. Each type has a Write that emits its properties under fixed field numbers and a
 * Read that loops over field headers, creating the instance on demand and registering it with
 * NoteObject before filling it. A Write and its Read must agree on field numbers and wire types.
 * The Condition pair is the exception to one property per field: there the field number of a
 * nested sub-message says which subtype is present. Nested values such as subtypes, map entries
 * and ModifiableInt are framed by StartSubItem/EndSubItem tokens, which must be paired in order
 * around the nested call.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class BitSmasher : TypeModel
{
    /// <summary>
    /// Encodes a Condition by wrapping its concrete subtype in a length-delimited sub-message whose
    /// field number, 1 through 8, names that subtype; the subtype's own Write fills the body. An
    /// instance whose runtime type is exactly Condition produces no bytes, and any other subtype
    /// not listed here is rejected.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.Condition value, ProtoWriter writer)
    {
        // An is test also matches types derived from the tested one, so the first matching branch
        // wins; a new subtype deriving from one of these must be tested above its base to keep its
        // own field number.
        if (value is global::BravoNor.Engine.Components.TriggerSourceFilter)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            // The header declares WireType.String, so StartSubItem reserves the length prefix that
            // EndSubItem fills in once the subtype's body has been written.
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write((global::BravoNor.Engine.Components.TriggerSourceFilter)value, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (value is global::BravoNor.Engine.Components.TriggerTargetFilter)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write((global::BravoNor.Engine.Components.TriggerTargetFilter)value, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (value is global::BravoNor.Engine.Components.SelfEntityFilter)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write((global::BravoNor.Engine.Components.SelfEntityFilter)value, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (value is global::BravoNor.Engine.Components.SelfLaneEntityFilter)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write((global::BravoNor.Engine.Components.SelfLaneEntityFilter)value, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (value is global::BravoNor.Engine.Components.TargetLaneEntityFilter)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write((global::BravoNor.Engine.Components.TargetLaneEntityFilter)value, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (value is global::BravoNor.Engine.Components.PlayerInfoCondition)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write((global::BravoNor.Engine.Components.PlayerInfoCondition)value, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (value is global::BravoNor.Engine.Components.QueryEntityCondition)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write((global::BravoNor.Engine.Components.QueryEntityCondition)value, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (value is global::BravoNor.Engine.Components.EffectValueCondition)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write((global::BravoNor.Engine.Components.EffectValueCondition)value, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (value.GetType() != typeof(global::BravoNor.Engine.Components.Condition))
        {
            // Reached only when no branch matched and the runtime type is not Condition itself, so
            // an unlisted subtype fails here instead of being written as an empty body.
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Condition), value.GetType());
        }
    }
    
    /// <summary>
    /// Rebuilds a Condition from the field numbers Write emits: field N selects the subtype, and
    /// that subtype's Read decodes the sub-message. The returned object can differ from the value
    /// passed in, so callers must use the result.
    /// </summary>
    private static global::BravoNor.Engine.Components.Condition Read(global::BravoNor.Engine.Components.Condition value, ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                // When an instance already exists but is of another type, a new instance of the
                // subtype named by the field is created, registered with the reader, and Merge
                // moves the old instance's state into it. When value is null this step is skipped,
                // and the null is cast and handed to the subtype reader, whose result becomes the
                // value.
                if (value != null && !(value is global::BravoNor.Engine.Components.TriggerSourceFilter))
                {
                    global::BravoNor.Engine.Components.TriggerSourceFilter created = new global::BravoNor.Engine.Components.TriggerSourceFilter();
                    ProtoReader.NoteObject(created, reader);
                    value = (global::BravoNor.Engine.Components.Condition)ProtoReader.Merge(reader, value, created);
                }
                // The token bounds the subtype body, so the nested Read sees only the bytes of its
                // own sub-message and the outer loop resumes after EndSubItem.
                SubItemToken token = ProtoReader.StartSubItem(reader);
                value = Read((global::BravoNor.Engine.Components.TriggerSourceFilter)value, reader);
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            if (field == 2)
            {
                if (value != null && !(value is global::BravoNor.Engine.Components.TriggerTargetFilter))
                {
                    global::BravoNor.Engine.Components.TriggerTargetFilter created = new global::BravoNor.Engine.Components.TriggerTargetFilter();
                    ProtoReader.NoteObject(created, reader);
                    value = (global::BravoNor.Engine.Components.Condition)ProtoReader.Merge(reader, value, created);
                }
                SubItemToken token = ProtoReader.StartSubItem(reader);
                value = Read((global::BravoNor.Engine.Components.TriggerTargetFilter)value, reader);
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            if (field == 3)
            {
                if (value != null && !(value is global::BravoNor.Engine.Components.SelfEntityFilter))
                {
                    global::BravoNor.Engine.Components.SelfEntityFilter created = new global::BravoNor.Engine.Components.SelfEntityFilter();
                    ProtoReader.NoteObject(created, reader);
                    value = (global::BravoNor.Engine.Components.Condition)ProtoReader.Merge(reader, value, created);
                }
                SubItemToken token = ProtoReader.StartSubItem(reader);
                value = Read((global::BravoNor.Engine.Components.SelfEntityFilter)value, reader);
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            if (field == 4)
            {
                if (value != null && !(value is global::BravoNor.Engine.Components.SelfLaneEntityFilter))
                {
                    global::BravoNor.Engine.Components.SelfLaneEntityFilter created = new global::BravoNor.Engine.Components.SelfLaneEntityFilter();
                    ProtoReader.NoteObject(created, reader);
                    value = (global::BravoNor.Engine.Components.Condition)ProtoReader.Merge(reader, value, created);
                }
                SubItemToken token = ProtoReader.StartSubItem(reader);
                value = Read((global::BravoNor.Engine.Components.SelfLaneEntityFilter)value, reader);
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            if (field == 5)
            {
                if (value != null && !(value is global::BravoNor.Engine.Components.TargetLaneEntityFilter))
                {
                    global::BravoNor.Engine.Components.TargetLaneEntityFilter created = new global::BravoNor.Engine.Components.TargetLaneEntityFilter();
                    ProtoReader.NoteObject(created, reader);
                    value = (global::BravoNor.Engine.Components.Condition)ProtoReader.Merge(reader, value, created);
                }
                SubItemToken token = ProtoReader.StartSubItem(reader);
                value = Read((global::BravoNor.Engine.Components.TargetLaneEntityFilter)value, reader);
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            if (field == 6)
            {
                if (value != null && !(value is global::BravoNor.Engine.Components.PlayerInfoCondition))
                {
                    global::BravoNor.Engine.Components.PlayerInfoCondition created = new global::BravoNor.Engine.Components.PlayerInfoCondition();
                    ProtoReader.NoteObject(created, reader);
                    value = (global::BravoNor.Engine.Components.Condition)ProtoReader.Merge(reader, value, created);
                }
                SubItemToken token = ProtoReader.StartSubItem(reader);
                value = Read((global::BravoNor.Engine.Components.PlayerInfoCondition)value, reader);
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            if (field == 7)
            {
                if (value != null && !(value is global::BravoNor.Engine.Components.QueryEntityCondition))
                {
                    global::BravoNor.Engine.Components.QueryEntityCondition created = new global::BravoNor.Engine.Components.QueryEntityCondition();
                    ProtoReader.NoteObject(created, reader);
                    value = (global::BravoNor.Engine.Components.Condition)ProtoReader.Merge(reader, value, created);
                }
                SubItemToken token = ProtoReader.StartSubItem(reader);
                value = Read((global::BravoNor.Engine.Components.QueryEntityCondition)value, reader);
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            if (field == 8)
            {
                if (value != null && !(value is global::BravoNor.Engine.Components.EffectValueCondition))
                {
                    global::BravoNor.Engine.Components.EffectValueCondition created = new global::BravoNor.Engine.Components.EffectValueCondition();
                    ProtoReader.NoteObject(created, reader);
                    value = (global::BravoNor.Engine.Components.Condition)ProtoReader.Merge(reader, value, created);
                }
                SubItemToken token = ProtoReader.StartSubItem(reader);
                value = Read((global::BravoNor.Engine.Components.EffectValueCondition)value, reader);
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            // Fields other than 1 through 8 are skipped, but only once an instance exists;
            // Condition itself is never constructed here, so an unknown field arriving before any
            // subtype field makes the read fail.
            if (value == null)
            {
                ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Components.Condition));
                value = null;
            }
            reader.SkipField();
        }
        // An empty message with no incoming instance also fails: reading zero bytes with value
        // null throws rather than returning null.
        if (value == null)
        {
            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Components.Condition));
            value = null;
        }
        return value;
    }
    
    /// <summary>
    /// Writes a Lane as each PlayerToFighterMap entry under field 1 as its own sub-message, then
    /// CombatOrderIndex, CancelsEnvironmentOnPlay and EnvironmentId as varints 2, 3 and 4.
    /// Subclasses of Lane are rejected before anything is written.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.Lane value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(global::BravoNor.Engine.Components.Lane))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Lane), value.GetType());
        // A null map writes no field 1 at all, the same bytes as an empty map, so a reader cannot
        // tell the two apart. Entries follow the dictionary's enumeration order, and the
        // KeyValuePair overload writes each key and list.
        Dictionary<int, List<int>> map = value.PlayerToFighterMap;
        if (map != null)
            foreach (KeyValuePair<int, List<int>> pair in map)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        // These three fields are written unconditionally, even at 0 or false, so every encoded
        // Lane carries them.
        int combatOrderIndex = value.CombatOrderIndex;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(combatOrderIndex, writer);
        bool cancelsEnvironment = value.CancelsEnvironmentOnPlay;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(cancelsEnvironment, writer);
        int environmentId = value.EnvironmentId;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteInt32(environmentId, writer);
    }
    
    /// <summary>
    /// Fills a Lane field by field. Unlike Condition, a message that is empty or holds only unknown
    /// fields still yields a new default Lane.
    /// </summary>
    private static global::BravoNor.Engine.Components.Lane Read(global::BravoNor.Engine.Components.Lane value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                // Each branch creates the Lane lazily, so whichever field arrives first constructs
                // it, and NoteObject registers it with the reader before its contents are read.
                if (value == null)
                    ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.Lane(), reader);
                Dictionary<int, List<int>> map = value.PlayerToFighterMap, original = map;
                if (map == null)
                    map = new Dictionary<int, List<int>>();
                // Consecutive field-1 headers form a run of map entries. The do-while reads one
                // entry per header, and TryReadFieldHeader consumes the next header only if it
                // carries the same field number, otherwise leaving it for the outer loop.
                int fieldNumber = reader.FieldNumber;
                do
                {
                    KeyValuePair<int, List<int>> entry = default(KeyValuePair<int, List<int>>);
                    KeyValuePair<int, List<int>> pair = entry;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    entry = Read(pair, reader);
                    ProtoReader.EndSubItem(token, reader);
                    // Dictionary.Add throws ArgumentException when a key is already present, so a
                    // stream that repeats a player key, or that repeats a key already in the
                    // existing map, aborts the read instead of overwriting.
                    map.Add(entry.Key, entry.Value);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
                object updated;
                object current = map;
                if ((original != current ? 1 : 0) != 0)
                    updated = map;
                else
                    updated = null;
                if (updated != null) { }
                continue;
            }
            if (field == 2)
            {
                if (value == null)
                    ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.Lane(), reader);
                // A later occurrence of field 2 overwrites an earlier one, as with fields 3 and 4.
                int combatOrderIndex = reader.ReadInt32();
                value.CombatOrderIndex = combatOrderIndex;
                continue;
            }
            if (field == 3)
            {
                if (value == null)
                    ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.Lane(), reader);
                bool cancelsEnvironment = reader.ReadBoolean();
                value.CancelsEnvironmentOnPlay = cancelsEnvironment;
                continue;
            }
            if (field == 4)
            {
                if (value == null)
                    ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.Lane(), reader);
                int environmentId = reader.ReadInt32();
                value.EnvironmentId = environmentId;
                continue;
            }
            // Unknown field numbers are skipped, but the Lane is created first, so a message of
            // only unknown fields produces a default instance.
            if (value == null)
                ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.Lane(), reader);
            reader.SkipField();
        }
        // An empty message still returns a new Lane, so this method does not hand back null.
        if (value == null)
            ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.Lane(), reader);
        return value;
    }
    
    /// <summary>
    /// Terrain carries no fields on the wire: after the exact-type check nothing is written, so
    /// every Terrain encodes as an empty body.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.Terrain value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(global::BravoNor.Engine.Components.Terrain))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Terrain), value.GetType());
    }
    
    /// <summary>
    /// Reads a Terrain by skipping every field and never constructing one, so it succeeds only when
    /// the caller passes an existing instance. For example, zero bytes with value null reach the
    /// final check and throw, while zero bytes with an existing Terrain return that same object.
    /// </summary>
    private static global::BravoNor.Engine.Components.Terrain Read(global::BravoNor.Engine.Components.Terrain value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Components.Terrain));
                value = null;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Components.Terrain));
            value = null;
        }
        return value;
    }
    
    /// <summary>
    /// Writes DamageAmount as varint field 1 every time, including 0. Under protocol buffer int32
    /// encoding a negative amount is sign-extended to a ten-byte varint, so -1 takes ten bytes
    /// where 1 takes one.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.DamageEffectDescriptor value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(global::BravoNor.Engine.Components.DamageEffectDescriptor))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.DamageEffectDescriptor), value.GetType());
        int damageAmount = value.DamageAmount;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(damageAmount, writer);
    }
    
    /// <summary>
    /// Creates the descriptor on the first field header, sets DamageAmount from field 1 and skips
    /// anything else. A repeated field 1 leaves the last value, and an empty message yields a new
    /// descriptor with DamageAmount as its constructor left it.
    /// </summary>
    private static global::BravoNor.Engine.Components.DamageEffectDescriptor Read(global::BravoNor.Engine.Components.DamageEffectDescriptor value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                    ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.DamageEffectDescriptor(), reader);
                int damageAmount = reader.ReadInt32();
                value.DamageAmount = damageAmount;
                continue;
            }
            if (value == null)
                ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.DamageEffectDescriptor(), reader);
            reader.SkipField();
        }
        if (value == null)
            ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.DamageEffectDescriptor(), reader);
        return value;
    }
    
    /// <summary>
    /// Writes each target id as a separate varint under field 1, in list order with duplicates
    /// kept; a null or empty list writes nothing. For example, ids [3, 7] produce two field-1
    /// entries rather than one packed block.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.ActiveTargets value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(global::BravoNor.Engine.Components.ActiveTargets))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.ActiveTargets), value.GetType());
        List<int> targetIds = value.TargetIds;
        if (targetIds != null)
            foreach (int targetId in targetIds)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(targetId, writer);
            }
    }
    
    /// <summary>
    /// Reads target ids in either the unpacked form Write emits or the packed form, appending them
    /// to the list held by the instance.
    /// </summary>
    private static global::BravoNor.Engine.Components.ActiveTargets Read(global::BravoNor.Engine.Components.ActiveTargets value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                    ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.ActiveTargets(), reader);
                // Ids are appended, so reading into an instance whose TargetIds already holds
                // values keeps those values ahead of the new ones.
                List<int> targetIds = value.TargetIds, original = targetIds;
                if (targetIds == null)
                    targetIds = new List<int>();
                // A non-String wire type means unpacked: one varint per header, read in a run
                // while the next header repeats field 1, as with Lane's map entries.
                if (reader.WireType != WireType.String)
                {
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        targetIds.Add(reader.ReadInt32());
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    // WireType.String means packed: a length-delimited block of back-to-back
                    // varints, read until HasSubValue reports the block exhausted. For example, a
                    // field-1 block of length 2 holding bytes 03 07 appends 3, then 7.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader))
                    {
                        targetIds.Add(reader.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                object updated;
                object current = targetIds;
                if ((original != current ? 1 : 0) != 0)
                    updated = targetIds;
                else
                    updated = null;
                if (updated != null) { }
                continue;
            }
            if (value == null)
                ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.ActiveTargets(), reader);
            reader.SkipField();
        }
        if (value == null)
            ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.ActiveTargets(), reader);
        return value;
    }
    
    /// <summary>
    /// Writes AttackValue as a length-delimited field-1 sub-message whose body comes from the
    /// ModifiableInt writer. A null AttackValue writes nothing, so the field is simply absent on
    /// the wire.
    /// </summary>
    private static void Write(global::BravoNor.Engine.Components.Attack value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(global::BravoNor.Engine.Components.Attack))
            ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Attack), value.GetType());
        global::BravoNor.Engine.Components.Data.ModifiableInt attackValue = value.AttackValue;
        if (attackValue != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(attackValue, writer);
            Write(attackValue, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
    
    /// <summary>
    /// Builds an Attack from field 1, creating it on the first header and registering it with
    /// NoteObject. Unknown fields are skipped, and an empty message yields a new Attack.
    /// </summary>
    private static global::BravoNor.Engine.Components.Attack Read(global::BravoNor.Engine.Components.Attack value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                    ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.Attack(), reader);
                // The current AttackValue, possibly null, is handed to the ModifiableInt reader
                // along with the bounded sub-message, and that reader's result is kept. A repeated
                // field 1 is therefore read against the result of the previous one.
                global::BravoNor.Engine.Components.Data.ModifiableInt existing = value.AttackValue;
                SubItemToken token = ProtoReader.StartSubItem(reader);
                global::BravoNor.Engine.Components.Data.ModifiableInt read = Read(existing, reader);
                ProtoReader.EndSubItem(token, reader);
                global::BravoNor.Engine.Components.Data.ModifiableInt attackValue = read;
                // A null result leaves the previous AttackValue in place rather than clearing it.
                if (attackValue != null)
                    value.AttackValue = attackValue;
                continue;
            }
            if (value == null)
                ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.Attack(), reader);
            reader.SkipField();
        }
        if (value == null)
            ProtoReader.NoteObject(value = new global::BravoNor.Engine.Components.Attack(), reader);
        return value;
    }
}
