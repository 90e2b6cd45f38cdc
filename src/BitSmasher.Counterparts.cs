/*
 * Writers put each field straight onto the ProtoWriter, with nested messages between StartSubItem
 * and EndSubItem. Readers loop over field headers until none are left, create their object on the
 * first field that needs one, and skip numbers they do not know. Read(Multiplier) and
 * Read(AttackInLaneEffect) also switch an already built instance to a subtype through
 * ProtoReader.Merge when a subtype field arrives. Read(Multiplier) gets the subtype from
 * MultiplierSubtype and has Dispatcher deserialize the sub-message under that subtype's key.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

/// <summary>
/// The other half of the types that had only a reader or only a writer: each writes exactly the
/// fields its reader reads, with the same numbers and wire types.
/// </summary>
public sealed partial class BitSmasher : TypeModel
{
    private static void Write(ModifiableInt obj, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.BaseValue, dest);
        // The base value is field 1 and each modifier is its own occurrence of field 2, so a
        // ModifiableInt with no modifiers writes only field 1.
        foreach (IntModifier modifier in obj.Modifiers)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(null, dest);
            Write(modifier, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    private static void Write(SunCounterComparisonQuery obj, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // The operator goes out as fixed wire numbers rather than its enum value: Equal is 0,
        // GreaterOrEqual 1 and LessOrEqual 2. Any other value goes to ThrowEnumException.
        switch (obj.ComparisonOperator)
        {
            case StatComparisonOperator.Equal:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case StatComparisonOperator.GreaterOrEqual:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case StatComparisonOperator.LessOrEqual:
                ProtoWriter.WriteInt32(2, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, obj.ComparisonOperator);
                break;
        }
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.SunCounterValue, dest);
    }

    private static void Write(HeroHealthMultiplier obj, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // Faction is written as its underlying int in field 1.
        ProtoWriter.WriteInt32((int)obj.Faction, dest);
    }

    private static void Write(Truestrike obj, ProtoWriter dest)
    {
        // Truestrike has no fields to write. Only the exact type passes; a derived runtime type
        // goes to ThrowUnexpectedSubtype.
        if (obj.GetType() != typeof(Truestrike)) ThrowUnexpectedSubtype(typeof(Truestrike), obj.GetType());
    }

    private static void Write(MoveToDiscardPileEffect obj, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(obj.DiscardPileId, dest);
    }

    private static DrawOrder Read(DrawOrder obj, ProtoReader source)
    {
        // Every field is skipped, so a DrawOrder carries no data on the wire and reads back as a
        // fresh instance.
        while (source.ReadFieldHeader() > 0)
        {
            source.SkipField();
        }
        if (obj == null)
        {
            obj = new DrawOrder();
            // NoteObject registers the new object with the reader, as this file does after each
            // object it creates.
            ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }

    private static AttackInLaneEffect Read(AttackInLaneEffect obj, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    // Field 1 carries the ExtraAttackInLaneEffect part. A base instance already
                    // built from fields 2 or 3 is replaced through Merge by a new subtype instance
                    // holding its state. When obj is still null, the cast below yields null and
                    // the subtype reader creates the object.
                    if (obj != null && !(obj is ExtraAttackInLaneEffect))
                    {
                        var created = new ExtraAttackInLaneEffect();
                        ProtoReader.NoteObject(created, source);
                        obj = (AttackInLaneEffect)ProtoReader.Merge(source, obj, created);
                    }
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    obj = Read((ExtraAttackInLaneEffect)obj, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                case 2:
                    // Base fields create a plain AttackInLaneEffect only if nothing exists yet. On
                    // a subtype instance they set the inherited members.
                    obj = obj ?? new AttackInLaneEffect();
                    obj.DamageAmount = source.ReadInt32();
                    break;
                case 3:
                    obj = obj ?? new AttackInLaneEffect();
                    obj.AttackAsFighter = source.ReadBoolean();
                    break;
                default:
                    obj = obj ?? new AttackInLaneEffect();
                    source.SkipField();
                    break;
            }
        }
        // An empty message still yields a plain AttackInLaneEffect.
        return obj ?? new AttackInLaneEffect();
    }

    private static Multiplier Read(Multiplier obj, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            // Field 8 is the base Divider and needs an instance already made by a subtype field or
            // passed in. If field 8 comes first with nothing passed in, the read throws.
            if (field == 8)
            {
                if (obj == null) ThrowCannotCreateInstance(typeof(Multiplier));
                obj.Divider = source.ReadInt32();
                continue;
            }
            Type subtype = MultiplierSubtype(field);
            if (subtype == null)
            {
                if (obj == null) ThrowCannotCreateInstance(typeof(Multiplier));
                source.SkipField();
                continue;
            }
            // This is the same swap as in Read(AttackInLaneEffect): an instance of another type is
            // merged into a new instance of this field's subtype.
            if (obj != null && !subtype.IsInstanceOfType(obj))
            {
                object created = Activator.CreateInstance(subtype);
                ProtoReader.NoteObject(created, source);
                obj = (Multiplier)ProtoReader.Merge(source, obj, created);
            }
            SubItemToken token = ProtoReader.StartSubItem(source);
            // Dispatcher reads the sub-message with the reader registered for the subtype's key.
            obj = (Multiplier)Dispatcher.Deserialize(KeyOf(subtype), obj, source);
            ProtoReader.EndSubItem(token, source);
        }
        // A message with no subtype field and no instance passed in cannot produce a Multiplier,
        // so it throws.
        if (obj == null) ThrowCannotCreateInstance(typeof(Multiplier));
        return obj;
    }

    /// <summary>
    /// The field numbers Write(Multiplier) gives its subtypes.
    /// </summary>
    private static Type MultiplierSubtype(int field)
    {
        // For example, field 5 selects SunGainedMultiplier. Numbers outside 1 to 7 return null,
        // and Read(Multiplier) then skips them unless the number is 8.
        switch (field)
        {
            case 1: return typeof(HeroHealthMultiplier);
            case 2: return typeof(QueryMultiplier);
            case 3: return typeof(TargetAttackMultiplier);
            case 4: return typeof(TargetHealthMultiplier);
            case 5: return typeof(SunGainedMultiplier);
            case 6: return typeof(TargetAttackOrHealthMultiplier);
            case 7: return typeof(DrawnCardCostMultiplier);
            default: return null;
        }
    }
}
