/*
 * Serializes and deserializes engine component types in the protobuf wire format, as static Write
 * and Read pairs on a protobuf-net TypeModel partial class. Most component types here carry no
 * fields. Their Write only rejects derived runtime types and emits nothing, and their Read skips
 * every incoming field and returns an instance. TargetEntityFilter is written as an optional
 * nested subtype (field 1 for PrimaryTargetFilter, field 2 for SecondaryTargetFilter) followed by
 * base fields 3 to 9, and its Read converts the object to that subtype when field 1 or 2 arrives.
 * Enum values are checked against a fixed set of integers on both sides, and nested EntityQuery
 * values go through the EntityQuery overloads inside length-delimited sub-items. Every Read
 * creates its object lazily, registers it with NoteObject and never returns null.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class BitSmasher : TypeModel {
    /// <summary>
    /// Reads a Truestrike, which has no known fields, so the only work is making sure an object
    /// exists. A caller-supplied instance is returned unchanged. Otherwise a new one is created on
    /// the first field, or after the loop for an empty message.
    /// </summary>
    private static BravoNor.Engine.Components.Truestrike Read(BravoNor.Engine.Components.Truestrike instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        // ReadFieldHeader returns a positive field number for each field and 0 at the end of the
        // current message or sub-item, which ends the loop.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            // Creation happens at most once, because the check is false on every later pass once
            // an instance exists.
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.Truestrike instanceBeingRead2 = new BravoNor.Engine.Components.Truestrike();
            // NoteObject registers the new object with the reader, so reference-tracked data later
            // in the stream can resolve to it.
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            // Every field is discarded whatever its number or wire type. For example, a payload
            // holding field 4 with value 7 still yields a default Truestrike.
            source.SkipField();
        }
        // Still null here only when the message had no fields at all, so an empty payload produces
        // an instance rather than null.
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.Truestrike instanceBeingRead3 = new BravoNor.Engine.Components.Truestrike();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// Emits no fields for Strikethrough and only checks the type. The runtime type must be exactly
    /// Strikethrough, because this model has no field through which a derived type could be
    /// encoded, so ThrowUnexpectedSubtype rejects it.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.Strikethrough obj, ProtoWriter dest) {
        // obj must be non-null, since GetType is called on it directly.
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.Strikethrough)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.Strikethrough), type);
        }
    }

    /// <summary>
    /// Uses the same skip-everything pattern as the Truestrike reader. Field contents are ignored,
    /// and the result is the caller's instance or a new Strikethrough.
    /// </summary>
    private static BravoNor.Engine.Components.Strikethrough Read(BravoNor.Engine.Components.Strikethrough instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.Strikethrough instanceBeingRead2 = new BravoNor.Engine.Components.Strikethrough();
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            source.SkipField();
        }
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.Strikethrough instanceBeingRead3 = new BravoNor.Engine.Components.Strikethrough();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// For an exact Afterlife, writes zero bytes of its own, so the enclosing sub-item is empty and
    /// decodes back through the Read overload below.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.Afterlife obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.Afterlife)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.Afterlife), type);
        }
    }

    /// <summary>
    /// Returns the passed Afterlife untouched when there is one, because no field ever sets a
    /// member. Fields written by other encoders are tolerated through SkipField rather than raising
    /// an error.
    /// </summary>
    private static BravoNor.Engine.Components.Afterlife Read(BravoNor.Engine.Components.Afterlife instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.Afterlife instanceBeingRead2 = new BravoNor.Engine.Components.Afterlife();
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            source.SkipField();
        }
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.Afterlife instanceBeingRead3 = new BravoNor.Engine.Components.Afterlife();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// Exact-type guard for MinHealth. A derived instance throws before anything is written, and an
    /// exact one contributes no bytes.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.MinHealth obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.MinHealth)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.MinHealth), type);
        }
    }

    /// <summary>
    /// Reads a MinHealth by discarding every field. The object comes back in its constructed state,
    /// or as the caller passed it.
    /// </summary>
    private static BravoNor.Engine.Components.MinHealth Read(BravoNor.Engine.Components.MinHealth instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.MinHealth instanceBeingRead2 = new BravoNor.Engine.Components.MinHealth();
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            source.SkipField();
        }
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.MinHealth instanceBeingRead3 = new BravoNor.Engine.Components.MinHealth();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// NoExtraAttacks has no serialized members, so the only outcome besides writing nothing is the
    /// subtype exception.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.NoExtraAttacks obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.NoExtraAttacks)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.NoExtraAttacks), type);
        }
    }

    /// <summary>
    /// Field numbers are read only to drive the loop and are never inspected. Both known and
    /// unknown fields are skipped alike for NoExtraAttacks.
    /// </summary>
    private static BravoNor.Engine.Components.NoExtraAttacks Read(BravoNor.Engine.Components.NoExtraAttacks instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.NoExtraAttacks instanceBeingRead2 = new BravoNor.Engine.Components.NoExtraAttacks();
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            source.SkipField();
        }
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.NoExtraAttacks instanceBeingRead3 = new BravoNor.Engine.Components.NoExtraAttacks();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// Same empty writer for GravestoneSpy: a type check, then nothing.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.GravestoneSpy obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.GravestoneSpy)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.GravestoneSpy), type);
        }
    }

    /// <summary>
    /// The loop body and the fallback after it create the GravestoneSpy in identical ways.
    /// Whichever runs first wins, and the other is skipped because the instance is then non-null.
    /// </summary>
    private static BravoNor.Engine.Components.GravestoneSpy Read(BravoNor.Engine.Components.GravestoneSpy instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.GravestoneSpy instanceBeingRead2 = new BravoNor.Engine.Components.GravestoneSpy();
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            source.SkipField();
        }
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.GravestoneSpy instanceBeingRead3 = new BravoNor.Engine.Components.GravestoneSpy();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// Teamup writes as an empty message once the exact-type check passes.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.Teamup obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.Teamup)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.Teamup), type);
        }
    }

    /// <summary>
    /// Reads a Teamup. An empty sub-item ends the loop immediately, and the fallback creates the
    /// object.
    /// </summary>
    private static BravoNor.Engine.Components.Teamup Read(BravoNor.Engine.Components.Teamup instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.Teamup instanceBeingRead2 = new BravoNor.Engine.Components.Teamup();
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            source.SkipField();
        }
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.Teamup instanceBeingRead3 = new BravoNor.Engine.Components.Teamup();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// Aquatic writes as an empty message, and a subclass of Aquatic throws instead of being
    /// silently written as the base type.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.Aquatic obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.Aquatic)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.Aquatic), type);
        }
    }

    /// <summary>
    /// Reads an Aquatic. SkipField advances past each field's payload according to its wire type,
    /// so a malformed length surfaces as a reader error rather than being ignored.
    /// </summary>
    private static BravoNor.Engine.Components.Aquatic Read(BravoNor.Engine.Components.Aquatic instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.Aquatic instanceBeingRead2 = new BravoNor.Engine.Components.Aquatic();
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            source.SkipField();
        }
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.Aquatic instanceBeingRead3 = new BravoNor.Engine.Components.Aquatic();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// Exact-type check for CanPlayFighterInSurprisePhase, with no fields written.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.CanPlayFighterInSurprisePhase obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.CanPlayFighterInSurprisePhase)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.CanPlayFighterInSurprisePhase), type);
        }
    }

    /// <summary>
    /// Reads a CanPlayFighterInSurprisePhase. Any content is skipped, and the type carries no
    /// decoded state.
    /// </summary>
    private static BravoNor.Engine.Components.CanPlayFighterInSurprisePhase Read(BravoNor.Engine.Components.CanPlayFighterInSurprisePhase instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.CanPlayFighterInSurprisePhase instanceBeingRead2 = new BravoNor.Engine.Components.CanPlayFighterInSurprisePhase();
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            source.SkipField();
        }
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.CanPlayFighterInSurprisePhase instanceBeingRead3 = new BravoNor.Engine.Components.CanPlayFighterInSurprisePhase();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// Mustache is written as an empty message after the exact-type check.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.Mustache obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.Mustache)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.Mustache), type);
        }
    }

    /// <summary>
    /// Reads a Mustache using the same lazy creation and skipping as the other fieldless readers.
    /// </summary>
    private static BravoNor.Engine.Components.Mustache Read(BravoNor.Engine.Components.Mustache instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.Mustache instanceBeingRead2 = new BravoNor.Engine.Components.Mustache();
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            source.SkipField();
        }
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.Mustache instanceBeingRead3 = new BravoNor.Engine.Components.Mustache();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// AttackOverride writes no fields here, so only its type identity is preserved through the
    /// enclosing field.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.AttackOverride obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.AttackOverride)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.AttackOverride), type);
        }
    }

    /// <summary>
    /// Reads an AttackOverride. Whatever the encoded object held, the result is a constructed or
    /// caller-supplied AttackOverride.
    /// </summary>
    private static BravoNor.Engine.Components.AttackOverride Read(BravoNor.Engine.Components.AttackOverride instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            if (instanceBeingRead == null) {
            BravoNor.Engine.Components.AttackOverride instanceBeingRead2 = new BravoNor.Engine.Components.AttackOverride();
            ProtoReader.NoteObject(instanceBeingRead2, source);
            instanceBeingRead = instanceBeingRead2;
            }
            source.SkipField();
        }
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.AttackOverride instanceBeingRead3 = new BravoNor.Engine.Components.AttackOverride();
        ProtoReader.NoteObject(instanceBeingRead3, source);
        instanceBeingRead = instanceBeingRead3;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// Writes a TargetEntityFilter. If the object is a PrimaryTargetFilter or
    /// SecondaryTargetFilter, that subtype's fields go first in a nested sub-item, and then the
    /// base fields follow. Fields 3 to 8 hold the enums and NumTargets, and field 9 holds the
    /// optional additional query. Each enum must be one of the integer values listed in its switch,
    /// or the write throws partway through.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.TargetEntityFilter obj, ProtoWriter dest) {
        // The subtype is emitted before the base fields so the reader can switch the object to its
        // concrete type before fields 3 to 9 are applied to it.
        BravoNor.Engine.Components.PrimaryTargetFilter primaryFilter = obj as BravoNor.Engine.Components.PrimaryTargetFilter;
        if(primaryFilter != null) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        // The subtype's own fields are nested in a length-delimited sub-item, with null passed as
        // the instance argument, unlike the EntityQuery sub-items further down.
        SubItemToken token = ProtoWriter.StartSubItem(null, dest);
        Write(primaryFilter, dest);
        ProtoWriter.EndSubItem(token, dest);
        } else {
        BravoNor.Engine.Components.SecondaryTargetFilter secondaryFilter = obj as BravoNor.Engine.Components.SecondaryTargetFilter;
        if(secondaryFilter != null) {
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        SubItemToken token2 = ProtoWriter.StartSubItem(null, dest);
        Write(secondaryFilter, dest);
        ProtoWriter.EndSubItem(token2, dest);
        } else {
        // Reached only when obj is neither subtype. Any other derived type throws, so besides the
        // two subtypes only an exact TargetEntityFilter is written.
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.TargetEntityFilter)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.TargetEntityFilter), type);
        }
        }
        }
        // Fields 3 to 8 are written on every call, even when a value is 0, so the reader always
        // receives them.
        BravoNor.Engine.Components.TargetSelectionType selectionType = obj.SelectionType;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        int selectionValue = (int)selectionType;
        // Only 0, 1 and 2 are accepted. For example, a SelectionType cast from 5 reaches default,
        // and ThrowEnumException stops the write after the field 3 header is already in the
        // output.
        switch (selectionValue) {
            default:
                ProtoWriter.ThrowEnumException(dest, selectionType);
                break;
            case 0:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case 1:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case 2:
                ProtoWriter.WriteInt32(2, dest);
                break;
        }
        // NumTargets is written as a plain Int32 with no range check, so zero and negative counts
        // go out as they are.
        int numTargets = obj.NumTargets;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(numTargets, dest);
        BravoNor.Engine.Components.TargetScopeType targetScopeType = obj.TargetScopeType;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        int scopeTypeValue = (int)targetScopeType;
        // TargetScopeType allows only 0 and 1, so a value of 2 throws here.
        switch (scopeTypeValue) {
            default:
                ProtoWriter.ThrowEnumException(dest, targetScopeType);
                break;
            case 0:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case 1:
                ProtoWriter.WriteInt32(1, dest);
                break;
        }
        BravoNor.Engine.Components.TargetScopeSortValue targetScopeSortValue = obj.TargetScopeSortValue;
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
        int sortValueValue = (int)targetScopeSortValue;
        // TargetScopeSortValue accepts 0 to 2.
        switch (sortValueValue) {
            default:
                ProtoWriter.ThrowEnumException(dest, targetScopeSortValue);
                break;
            case 0:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case 1:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case 2:
                ProtoWriter.WriteInt32(2, dest);
                break;
        }
        BravoNor.Engine.Components.TargetScopeSortMethod targetScopeSortMethod = obj.TargetScopeSortMethod;
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        int sortMethodValue = (int)targetScopeSortMethod;
        // TargetScopeSortMethod accepts 0 to 2.
        switch (sortMethodValue) {
            default:
                ProtoWriter.ThrowEnumException(dest, targetScopeSortMethod);
                break;
            case 0:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case 1:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case 2:
                ProtoWriter.WriteInt32(2, dest);
                break;
        }
        BravoNor.Engine.Components.AdditionalTargetType additionalTargetType = obj.AdditionalTargetType;
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
        int additionalTypeValue = (int)additionalTargetType;
        // AdditionalTargetType accepts only 0 and 1.
        switch (additionalTypeValue) {
            default:
                ProtoWriter.ThrowEnumException(dest, additionalTargetType);
                break;
            case 0:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case 1:
                ProtoWriter.WriteInt32(1, dest);
                break;
        }
        BravoNor.Engine.EntityQuery additionalTargetQuery = obj.AdditionalTargetQuery;
        // Field 9 is the only optional base field. It is omitted when AdditionalTargetQuery is
        // null, and the reader then leaves that property as it was.
        if (additionalTargetQuery != null) {
        ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
        // The query is passed to StartSubItem and encoded by the EntityQuery overload inside a
        // length-delimited sub-item.
        SubItemToken token3 = ProtoWriter.StartSubItem(additionalTargetQuery, dest);
        Write(additionalTargetQuery, dest);
        ProtoWriter.EndSubItem(token3, dest);
        }
    }

    /// <summary>
    /// Reads a TargetEntityFilter field by field. Fields 1 and 2 decide the concrete subtype and
    /// read its nested data. Fields 3 to 8 set enums and NumTargets on whatever object exists, and
    /// field 9 reads the additional query. Fields may arrive in any order, since an object of the
    /// wrong type is converted when a subtype field shows up.
    /// </summary>
    private static BravoNor.Engine.Components.TargetEntityFilter Read(BravoNor.Engine.Components.TargetEntityFilter instanceBeingRead, ProtoReader source) {
        // These locals hold each decoded enum value before assignment. They start at 0, but each
        // case either overwrites its local or throws before the property is set.
        BravoNor.Engine.Components.TargetSelectionType selectionType = default(BravoNor.Engine.Components.TargetSelectionType);
        BravoNor.Engine.Components.TargetScopeType scopeType = default(BravoNor.Engine.Components.TargetScopeType);
        BravoNor.Engine.Components.TargetScopeSortValue sortValue = default(BravoNor.Engine.Components.TargetScopeSortValue);
        BravoNor.Engine.Components.TargetScopeSortMethod sortMethod = default(BravoNor.Engine.Components.TargetScopeSortMethod);
        BravoNor.Engine.Components.AdditionalTargetType additionalType = default(BravoNor.Engine.Components.AdditionalTargetType);
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    // When an object of another type already exists, whether passed in or created
                    // by an earlier base field, a PrimaryTargetFilter is created and
                    // ProtoReader.Merge carries the data read so far onto it. The caller therefore
                    // receives the subtype with earlier fields intact.
                    if(instanceBeingRead != null && !(instanceBeingRead is BravoNor.Engine.Components.PrimaryTargetFilter)) {
                    ProtoReader reader = source;
                    BravoNor.Engine.Components.TargetEntityFilter oldFilter = instanceBeingRead;
                    BravoNor.Engine.Components.PrimaryTargetFilter newFilter = new BravoNor.Engine.Components.PrimaryTargetFilter();
                    ProtoReader.NoteObject(newFilter, source);
                    instanceBeingRead = (BravoNor.Engine.Components.TargetEntityFilter)ProtoReader.Merge(reader, oldFilter, newFilter);
                    }
                    // If instanceBeingRead is still null, this cast yields null and the
                    // PrimaryTargetFilter overload is left to create the object. Either way, its
                    // result becomes the current instance.
                    BravoNor.Engine.Components.PrimaryTargetFilter primaryFilter = (BravoNor.Engine.Components.PrimaryTargetFilter)instanceBeingRead;
                    // StartSubItem and EndSubItem bound the nested read to the length written
                    // under field 1, so the inner reader stops at the sub-item's end instead of
                    // consuming base fields.
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    BravoNor.Engine.Components.PrimaryTargetFilter readPrimaryFilter = Read(primaryFilter, source);
                    ProtoReader.EndSubItem(token, source);
                    instanceBeingRead = readPrimaryFilter;
                    break;
                }
                case 2: {
                    // Same conversion as field 1, for SecondaryTargetFilter. If field 1 produced a
                    // PrimaryTargetFilter and field 2 follows, the object is converted again, so
                    // the last subtype field in the stream decides the type.
                    if(instanceBeingRead != null && !(instanceBeingRead is BravoNor.Engine.Components.SecondaryTargetFilter)) {
                    ProtoReader reader2 = source;
                    BravoNor.Engine.Components.TargetEntityFilter oldFilter2 = instanceBeingRead;
                    BravoNor.Engine.Components.SecondaryTargetFilter newFilter2 = new BravoNor.Engine.Components.SecondaryTargetFilter();
                    ProtoReader.NoteObject(newFilter2, source);
                    instanceBeingRead = (BravoNor.Engine.Components.TargetEntityFilter)ProtoReader.Merge(reader2, oldFilter2, newFilter2);
                    }
                    BravoNor.Engine.Components.SecondaryTargetFilter secondaryFilter = (BravoNor.Engine.Components.SecondaryTargetFilter)instanceBeingRead;
                    SubItemToken token2 = ProtoReader.StartSubItem(source);
                    BravoNor.Engine.Components.SecondaryTargetFilter readSecondaryFilter = Read(secondaryFilter, source);
                    ProtoReader.EndSubItem(token2, source);
                    instanceBeingRead = readSecondaryFilter;
                    break;
                }
                case 3: {
                    // Base fields create a plain TargetEntityFilter only when no object exists
                    // yet. A subtype field arriving later converts it through Merge.
                    if (instanceBeingRead == null) {
                    BravoNor.Engine.Components.TargetEntityFilter instanceBeingRead3 = new BravoNor.Engine.Components.TargetEntityFilter();
                    ProtoReader.NoteObject(instanceBeingRead3, source);
                    instanceBeingRead = instanceBeingRead3;
                    }
                    int selectionValue = source.ReadInt32();
                    // Mirrors the writer: 0 to 2 are mapped, and anything else throws before the
                    // property is assigned. For example, an incoming 2 stores
                    // (TargetSelectionType)2.
                    switch (selectionValue) {
                        case 0: {
                        selectionType = (BravoNor.Engine.Components.TargetSelectionType)0;
                        break;
                        }
                        case 1: {
                        selectionType = (BravoNor.Engine.Components.TargetSelectionType)1;
                        break;
                        }
                        case 2: {
                        selectionType = (BravoNor.Engine.Components.TargetSelectionType)2;
                        break;
                        }
                        default: {
                        source.ThrowEnumException(typeof(BravoNor.Engine.Components.TargetSelectionType), selectionValue);
                        break;
                        }
                    }
                    instanceBeingRead.SelectionType = selectionType;
                    break;
                }
                case 4: {
                    if (instanceBeingRead == null) {
                    BravoNor.Engine.Components.TargetEntityFilter instanceBeingRead4 = new BravoNor.Engine.Components.TargetEntityFilter();
                    ProtoReader.NoteObject(instanceBeingRead4, source);
                    instanceBeingRead = instanceBeingRead4;
                    }
                    // NumTargets is taken as read, with no range check, matching the writer.
                    int numTargets = source.ReadInt32();
                    instanceBeingRead.NumTargets = numTargets;
                    break;
                }
                case 5: {
                    if (instanceBeingRead == null) {
                    BravoNor.Engine.Components.TargetEntityFilter instanceBeingRead5 = new BravoNor.Engine.Components.TargetEntityFilter();
                    ProtoReader.NoteObject(instanceBeingRead5, source);
                    instanceBeingRead = instanceBeingRead5;
                    }
                    int scopeTypeValue = source.ReadInt32();
                    // Only 0 and 1 are legal for TargetScopeType, as in the writer.
                    switch (scopeTypeValue) {
                        case 0: {
                        scopeType = (BravoNor.Engine.Components.TargetScopeType)0;
                        break;
                        }
                        case 1: {
                        scopeType = (BravoNor.Engine.Components.TargetScopeType)1;
                        break;
                        }
                        default: {
                        source.ThrowEnumException(typeof(BravoNor.Engine.Components.TargetScopeType), scopeTypeValue);
                        break;
                        }
                    }
                    instanceBeingRead.TargetScopeType = scopeType;
                    break;
                }
                case 6: {
                    if (instanceBeingRead == null) {
                    BravoNor.Engine.Components.TargetEntityFilter instanceBeingRead6 = new BravoNor.Engine.Components.TargetEntityFilter();
                    ProtoReader.NoteObject(instanceBeingRead6, source);
                    instanceBeingRead = instanceBeingRead6;
                    }
                    int sortValueValue = source.ReadInt32();
                    // TargetScopeSortValue accepts 0 to 2 here, the same set the writer emits.
                    switch (sortValueValue) {
                        case 0: {
                        sortValue = (BravoNor.Engine.Components.TargetScopeSortValue)0;
                        break;
                        }
                        case 1: {
                        sortValue = (BravoNor.Engine.Components.TargetScopeSortValue)1;
                        break;
                        }
                        case 2: {
                        sortValue = (BravoNor.Engine.Components.TargetScopeSortValue)2;
                        break;
                        }
                        default: {
                        source.ThrowEnumException(typeof(BravoNor.Engine.Components.TargetScopeSortValue), sortValueValue);
                        break;
                        }
                    }
                    instanceBeingRead.TargetScopeSortValue = sortValue;
                    break;
                }
                case 7: {
                    if (instanceBeingRead == null) {
                    BravoNor.Engine.Components.TargetEntityFilter instanceBeingRead7 = new BravoNor.Engine.Components.TargetEntityFilter();
                    ProtoReader.NoteObject(instanceBeingRead7, source);
                    instanceBeingRead = instanceBeingRead7;
                    }
                    int sortMethodValue = source.ReadInt32();
                    // TargetScopeSortMethod accepts 0 to 2, and other values throw.
                    switch (sortMethodValue) {
                        case 0: {
                        sortMethod = (BravoNor.Engine.Components.TargetScopeSortMethod)0;
                        break;
                        }
                        case 1: {
                        sortMethod = (BravoNor.Engine.Components.TargetScopeSortMethod)1;
                        break;
                        }
                        case 2: {
                        sortMethod = (BravoNor.Engine.Components.TargetScopeSortMethod)2;
                        break;
                        }
                        default: {
                        source.ThrowEnumException(typeof(BravoNor.Engine.Components.TargetScopeSortMethod), sortMethodValue);
                        break;
                        }
                    }
                    instanceBeingRead.TargetScopeSortMethod = sortMethod;
                    break;
                }
                case 8: {
                    if (instanceBeingRead == null) {
                    BravoNor.Engine.Components.TargetEntityFilter instanceBeingRead8 = new BravoNor.Engine.Components.TargetEntityFilter();
                    ProtoReader.NoteObject(instanceBeingRead8, source);
                    instanceBeingRead = instanceBeingRead8;
                    }
                    int additionalTypeValue = source.ReadInt32();
                    // AdditionalTargetType accepts only 0 and 1.
                    switch (additionalTypeValue) {
                        case 0: {
                        additionalType = (BravoNor.Engine.Components.AdditionalTargetType)0;
                        break;
                        }
                        case 1: {
                        additionalType = (BravoNor.Engine.Components.AdditionalTargetType)1;
                        break;
                        }
                        default: {
                        source.ThrowEnumException(typeof(BravoNor.Engine.Components.AdditionalTargetType), additionalTypeValue);
                        break;
                        }
                    }
                    instanceBeingRead.AdditionalTargetType = additionalType;
                    break;
                }
                case 9: {
                    if (instanceBeingRead == null) {
                    BravoNor.Engine.Components.TargetEntityFilter instanceBeingRead9 = new BravoNor.Engine.Components.TargetEntityFilter();
                    ProtoReader.NoteObject(instanceBeingRead9, source);
                    instanceBeingRead = instanceBeingRead9;
                    }
                    // The current query is handed to the EntityQuery reader so a repeated field 9
                    // can build on it. The property is replaced only by a non-null result, so a
                    // null return keeps the earlier query.
                    BravoNor.Engine.EntityQuery entityQuery2 = instanceBeingRead.AdditionalTargetQuery;
                    SubItemToken token3 = ProtoReader.StartSubItem(source);
                    BravoNor.Engine.EntityQuery entityQuery3 = Read(entityQuery2, source);
                    ProtoReader.EndSubItem(token3, source);
                    BravoNor.Engine.EntityQuery entityQuery = entityQuery3;
                    if (entityQuery != null) {
                    instanceBeingRead.AdditionalTargetQuery = entityQuery;
                    }
                    break;
                }
                default: {
                    // Unknown field numbers are skipped, but they still force an instance to
                    // exist. A message containing only unknown fields therefore returns a base
                    // TargetEntityFilter.
                    if (instanceBeingRead == null) {
                    BravoNor.Engine.Components.TargetEntityFilter instanceBeingRead2 = new BravoNor.Engine.Components.TargetEntityFilter();
                    ProtoReader.NoteObject(instanceBeingRead2, source);
                    instanceBeingRead = instanceBeingRead2;
                    }
                    source.SkipField();
                    break;
                }
            }
        }
        // Covers a message with no fields, which yields a default base TargetEntityFilter rather
        // than null.
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.TargetEntityFilter instanceBeingRead10 = new BravoNor.Engine.Components.TargetEntityFilter();
        ProtoReader.NoteObject(instanceBeingRead10, source);
        instanceBeingRead = instanceBeingRead10;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// Writes a TriggerSourceFilter as at most one field, its Query under field 1, after checking
    /// that the runtime type is exactly TriggerSourceFilter.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.TriggerSourceFilter obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.TriggerSourceFilter)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.TriggerSourceFilter), type);
        }
        BravoNor.Engine.EntityQuery query = obj.Query;
        // A null Query writes nothing, so the message is empty and the reader keeps whatever Query
        // its object already held.
        if (query != null) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(query, dest);
        Write(query, dest);
        ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reads a TriggerSourceFilter whose only known field is 1, the Query. The default case is
    /// listed first, but C# switch matching does not depend on case order, so field 1 still reaches
    /// its own case.
    /// </summary>
    private static BravoNor.Engine.Components.TriggerSourceFilter Read(BravoNor.Engine.Components.TriggerSourceFilter instanceBeingRead, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                default: {
                if (instanceBeingRead == null) {
                BravoNor.Engine.Components.TriggerSourceFilter instanceBeingRead2 = new BravoNor.Engine.Components.TriggerSourceFilter();
                ProtoReader.NoteObject(instanceBeingRead2, source);
                instanceBeingRead = instanceBeingRead2;
                }
                source.SkipField();
                break;
                }
                case 1: {
                if(instanceBeingRead == null) {
                BravoNor.Engine.Components.TriggerSourceFilter instanceBeingRead4 = new BravoNor.Engine.Components.TriggerSourceFilter();
                ProtoReader.NoteObject(instanceBeingRead4, source);
                instanceBeingRead = instanceBeingRead4;
                }
                // The existing Query is passed in so the nested reader can build on it, and it is
                // replaced only when a non-null query comes back.
                BravoNor.Engine.EntityQuery entityQuery2 = instanceBeingRead.Query;
                SubItemToken token = ProtoReader.StartSubItem(source);
                BravoNor.Engine.EntityQuery entityQuery3 = Read(entityQuery2, source);
                ProtoReader.EndSubItem(token, source);
                BravoNor.Engine.EntityQuery entityQuery = entityQuery3;
                if (entityQuery != null) {
                instanceBeingRead.Query = entityQuery;
                }
                break;
                }
            }
        }
        // Covers a payload with no fields, so a TriggerSourceFilter is still returned.
        if (instanceBeingRead == null) {
        BravoNor.Engine.Components.TriggerSourceFilter instanceBeingRead5 = new BravoNor.Engine.Components.TriggerSourceFilter();
        ProtoReader.NoteObject(instanceBeingRead5, source);
        instanceBeingRead = instanceBeingRead5;
        }
        return instanceBeingRead;
    }

    /// <summary>
    /// Uses the same layout as the TriggerSourceFilter writer: an exact-type check, then Query
    /// under field 1 only when non-null. The two filter types therefore share one wire shape.
    /// </summary>
    private static void Write(BravoNor.Engine.Components.TriggerTargetFilter obj, ProtoWriter dest) {
        Type type = obj.GetType();
        if(type != typeof(BravoNor.Engine.Components.TriggerTargetFilter)) {
        TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.TriggerTargetFilter), type);
        }
        BravoNor.Engine.EntityQuery query = obj.Query;
        if (query != null) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        // Query fields are nested in a length-delimited sub-item written by the EntityQuery
        // overload.
        SubItemToken token = ProtoWriter.StartSubItem(query, dest);
        Write(query, dest);
        ProtoWriter.EndSubItem(token, dest);
        }
    }
}
