/*
 * Rebuilds one polymorphic BravoNor.Engine.Component from a protobuf-net stream, where the field
 * number of each nested message names the concrete component type. Sixty-two field numbers between
 * 1 and 66 are mapped, and 12, 52, 53 and 64 are not. Read loops over the field headers. For each
 * mapped header it makes sure the working instance is of the matching subtype, then brackets the
 * nested message with StartSubItem and EndSubItem and hands it to the Read overload for that
 * subtype. The working instance is the only state carried between iterations: it starts as the
 * caller's object, which may be null, and is replaced by whatever each overload returns. Five
 * mapped types are never constructed here, and an empty message with a null start, or an unmapped
 * field seen before any object exists, raises the library's cannot-create error for Component.
 */
using BravoNor.Engine;
using ProtoBuf;
using ProtoBuf.Meta;
using System.ComponentModel;

public sealed partial class BitSmasher : TypeModel
{
    /// <summary>
    /// Reads one Component message from source and returns the object it describes. The caller may
    /// pass an existing instance to read into, or null. Each nested field both selects and fills
    /// the concrete type, so the result is the object returned by the overload for the last mapped
    /// field in the stream. Unmapped fields read after that leave it unchanged. A null result is
    /// never returned, because the check after the loop raises the cannot-create error instead.
    /// </summary>
    private static global::BravoNor.Engine.Component Read(global::BravoNor.Engine.Component instance, global::ProtoBuf.ProtoReader source)
    {
        // Holds the field number from the current header, not the raw key. For example, the key
        // byte 0x4A is field 9 with wire type 2 (9 << 3 | 2 = 74), and it arrives here as 9.
        int num;
        // ReadFieldHeader yields 0 once the current message or sub-item limit is reached, which
        // ends the loop. A message with no fields never enters the body, so control goes straight
        // to the null check after the loop.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // One token variable serves every case, because each case opens and closes its
            // sub-item within the same iteration. The token returned by StartSubItem must be the
            // one given back to EndSubItem, or the reader's nesting bookkeeping is left wrong.
            ProtoBuf.SubItemToken token;
            // Choosing the case is what decides the concrete subtype. C# rejects duplicate case
            // labels, so each number maps to exactly one type, and a new subtype needs a number
            // not already listed here.
            switch (num)
            {
                // Field 1, key byte 0x0A when length-delimited, maps to MarkerComponent. This case
                // shows the pattern that every constructing case below repeats with its own type.
                case 1:
                    // The type check only converts an instance that already exists and is of
                    // another type. A null instance, or one that is already a MarkerComponent,
                    // skips this block and goes straight to the nested read.
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.MarkerComponent))
                    {
                        // The replacement is built with its parameterless constructor before any
                        // of its own fields are read.
                        var created = new global::BravoNor.Engine.Components.MarkerComponent();
                        // NoteObject records the new object with the reader before its content is
                        // read, so reference tracking in the stream can point back to it while the
                        // nested message is decoded.
                        ProtoReader.NoteObject(created, source);
                        // Merge is given the old instance and the new one, and its result becomes
                        // the working instance. Data already read into the old object before this
                        // field is therefore carried onto the new subtype rather than dropped.
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    // StartSubItem reads the nested message's length prefix, or group start, and
                    // limits the reader to it, so the overload below sees only the bytes of this
                    // component.
                    token = ProtoReader.StartSubItem(source);
                    // The cast on the argument picks the MarkerComponent overload at compile time,
                    // and a null instance passes through as null. The cast on the result throws
                    // InvalidCastException if that overload returns an object of another type.
                    instance = (global::BravoNor.Engine.Components.MarkerComponent)Read((global::BravoNor.Engine.Components.MarkerComponent)instance, source);
                    // EndSubItem must follow the nested read. It checks that the sub-item was
                    // consumed to its end and restores the outer limit, so the next
                    // ReadFieldHeader sees the parent message again.
                    ProtoReader.EndSubItem(token, source);
                    // C# forbids falling through to the next case. Once the sub-item is closed,
                    // the loop reads the next header of this same Component.
                    break;
                // Field 2, key 0x12, maps to Condition, one of five mapped types this method never
                // constructs; the other four are fields 4, 8, 48 and 59.
                case 2:
                    // Only a non-null instance of some other type reaches the error below. A null
                    // instance or an existing Condition goes on to the Condition overload.
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Condition))
                    {
                        // ThrowCannotCreateInstance reports that protobuf-net cannot produce a
                        // Condition here, so turning an existing object of another type into a
                        // Condition ends the read with that error.
                        ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof (global::BravoNor.Engine.Components.Condition));
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, null);
                    }
                    token = ProtoReader.StartSubItem(source);
                    // With instance null, the Condition overload receives null, and whatever it
                    // returns becomes the working instance.
                    instance = (global::BravoNor.Engine.Components.Condition)Read((global::BravoNor.Engine.Components.Condition)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 3, key 0x1A, maps to Lane. If instance is already a Lane from an earlier
                // field 3, the same object is handed to the overload again, so repeated fields
                // land on one object.
                case 3:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Lane))
                    {
                        var created = new global::BravoNor.Engine.Components.Lane();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Lane)Read((global::BravoNor.Engine.Components.Lane)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 4, key 0x22, maps to Terrain, another type built nowhere in this method. A
                // non-null instance of another type fails in the same way as for field 2.
                case 4:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Terrain))
                    {
                        ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof (global::BravoNor.Engine.Components.Terrain));
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, null);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Terrain)Read((global::BravoNor.Engine.Components.Terrain)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 5, key 0x2A, maps to DamageEffectDescriptor. A component read earlier as,
                // for example, a Lane is replaced by a DamageEffectDescriptor through the Merge
                // below rather than kept beside it, since one call returns one object.
                case 5:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.DamageEffectDescriptor))
                    {
                        var created = new global::BravoNor.Engine.Components.DamageEffectDescriptor();
                        ProtoReader.NoteObject(created, source);
                        // The cast back to Component is needed because Merge is typed as returning
                        // object.
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.DamageEffectDescriptor)Read((global::BravoNor.Engine.Components.DamageEffectDescriptor)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 6, key 0x32, maps to ActiveTargets. Headers are handled in stream order,
                // not number order: field 6 followed by field 1 converts the working instance to
                // ActiveTargets first, then to MarkerComponent.
                case 6:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.ActiveTargets))
                    {
                        var created = new global::BravoNor.Engine.Components.ActiveTargets();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.ActiveTargets)Read((global::BravoNor.Engine.Components.ActiveTargets)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 7, key 0x3A, maps to Attack. Trace with instance null: the if is skipped,
                // StartSubItem bounds the nested bytes, the Attack overload gets null, its result
                // becomes instance, and the loop reads the next header.
                case 7:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Attack))
                    {
                        var created = new global::BravoNor.Engine.Components.Attack();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Attack)Read((global::BravoNor.Engine.Components.Attack)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 8, key 0x42, maps to EffectDescriptor, the third type never constructed
                // here. Only null or an existing EffectDescriptor gets past the check.
                case 8:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.EffectDescriptor))
                    {
                        ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof (global::BravoNor.Engine.Components.EffectDescriptor));
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, null);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.EffectDescriptor)Read((global::BravoNor.Engine.Components.EffectDescriptor)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 9, key 0x4A, maps to Card. If the caller passes a Card and the stream
                // holds one field 9, the same object is kept, because the type check fails and no
                // replacement is made.
                case 9:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Card))
                    {
                        var created = new global::BravoNor.Engine.Components.Card();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Card)Read((global::BravoNor.Engine.Components.Card)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 10, key 0x52, maps to Deck.
                case 10:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Deck))
                    {
                        var created = new global::BravoNor.Engine.Components.Deck();
                        // The new object is noted before Merge, so that a reference met during
                        // Merge or the nested read can already resolve to the object being built.
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Deck)Read((global::BravoNor.Engine.Components.Deck)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 11, key 0x5A, maps to DeckAssociation. The next number, 12, has no case
                // and is handled by the default branch.
                case 11:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.DeckAssociation))
                    {
                        var created = new global::BravoNor.Engine.Components.DeckAssociation();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.DeckAssociation)Read((global::BravoNor.Engine.Components.DeckAssociation)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 13, key 0x6A, maps to DiscardPile.
                case 13:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.DiscardPile))
                    {
                        var created = new global::BravoNor.Engine.Components.DiscardPile();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.DiscardPile)Read((global::BravoNor.Engine.Components.DiscardPile)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 14, key 0x72, maps to DiscardPileAssociation.
                case 14:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.DiscardPileAssociation))
                    {
                        var created = new global::BravoNor.Engine.Components.DiscardPileAssociation();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.DiscardPileAssociation)Read((global::BravoNor.Engine.Components.DiscardPileAssociation)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 15, key 0x7A, maps to DiscardPileElement. It is the highest number whose
                // length-delimited key fits in one byte (15 << 3 | 2 = 122).
                case 15:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.DiscardPileElement))
                    {
                        var created = new global::BravoNor.Engine.Components.DiscardPileElement();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.DiscardPileElement)Read((global::BravoNor.Engine.Components.DiscardPileElement)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 16 maps to DrawConfig. Its key 130 no longer fits in seven bits, so it is
                // written as the two varint bytes 0x82 0x01, which ReadFieldHeader decodes back to
                // 16.
                case 16:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.DrawConfig))
                    {
                        var created = new global::BravoNor.Engine.Components.DrawConfig();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.DrawConfig)Read((global::BravoNor.Engine.Components.DrawConfig)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 17, key bytes 0x8A 0x01, maps to EntityAssociation.
                case 17:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.EntityAssociation))
                    {
                        var created = new global::BravoNor.Engine.Components.EntityAssociation();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.EntityAssociation)Read((global::BravoNor.Engine.Components.EntityAssociation)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 18, key bytes 0x92 0x01, maps to EffectEntity.
                case 18:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.EffectEntity))
                    {
                        var created = new global::BravoNor.Engine.Components.EffectEntity();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.EffectEntity)Read((global::BravoNor.Engine.Components.EffectEntity)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 19, key bytes 0x9A 0x01, maps to EntityFilter.
                case 19:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.EntityFilter))
                    {
                        var created = new global::BravoNor.Engine.Components.EntityFilter();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.EntityFilter)Read((global::BravoNor.Engine.Components.EntityFilter)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 20 maps to Hand. Its key is 20 << 3 | 2 = 162, written as 0xA2 0x01.
                case 20:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Hand))
                    {
                        var created = new global::BravoNor.Engine.Components.Hand();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Hand)Read((global::BravoNor.Engine.Components.Hand)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 21 maps to HandAssociation.
                case 21:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.HandAssociation))
                    {
                        var created = new global::BravoNor.Engine.Components.HandAssociation();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.HandAssociation)Read((global::BravoNor.Engine.Components.HandAssociation)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 22 maps to HandElement.
                case 22:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.HandElement))
                    {
                        var created = new global::BravoNor.Engine.Components.HandElement();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.HandElement)Read((global::BravoNor.Engine.Components.HandElement)instance, source);
                    // If the HandElement overload reads short of, or past, the sub-item's end,
                    // EndSubItem reports an error instead of letting the outer loop resume in the
                    // middle of a message.
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 23 maps to Health. Its key 186 is written as 0xBA 0x01.
                case 23:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Health))
                    {
                        var created = new global::BravoNor.Engine.Components.Health();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Health)Read((global::BravoNor.Engine.Components.Health)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 24 maps to Hero.
                case 24:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Hero))
                    {
                        var created = new global::BravoNor.Engine.Components.Hero();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Hero)Read((global::BravoNor.Engine.Components.Hero)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 25 maps to LaneElement.
                case 25:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.LaneElement))
                    {
                        var created = new global::BravoNor.Engine.Components.LaneElement();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.LaneElement)Read((global::BravoNor.Engine.Components.LaneElement)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 26 maps to OneTimeEffectZone.
                case 26:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.OneTimeEffectZone))
                    {
                        var created = new global::BravoNor.Engine.Components.OneTimeEffectZone();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.OneTimeEffectZone)Read((global::BravoNor.Engine.Components.OneTimeEffectZone)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 27 maps to OneTimeEffectZoneElement.
                case 27:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.OneTimeEffectZoneElement))
                    {
                        var created = new global::BravoNor.Engine.Components.OneTimeEffectZoneElement();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.OneTimeEffectZoneElement)Read((global::BravoNor.Engine.Components.OneTimeEffectZoneElement)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 28 maps to OrderedCardPool.
                case 28:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.OrderedCardPool))
                    {
                        var created = new global::BravoNor.Engine.Components.OrderedCardPool();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.OrderedCardPool)Read((global::BravoNor.Engine.Components.OrderedCardPool)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 29 maps to Owner.
                case 29:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Owner))
                    {
                        var created = new global::BravoNor.Engine.Components.Owner();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Owner)Read((global::BravoNor.Engine.Components.Owner)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 30 maps to SunCoins.
                case 30:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.SunCoins))
                    {
                        var created = new global::BravoNor.Engine.Components.SunCoins();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.SunCoins)Read((global::BravoNor.Engine.Components.SunCoins)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 31 maps to SunCost. Its key 250 is written as 0xFA 0x01, the last key
                // whose second varint byte is 1.
                case 31:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.SunCost))
                    {
                        var created = new global::BravoNor.Engine.Components.SunCost();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.SunCost)Read((global::BravoNor.Engine.Components.SunCost)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 32 maps to SunCounter. Its key 258 is written as 0x82 0x02.
                case 32:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.SunCounter))
                    {
                        var created = new global::BravoNor.Engine.Components.SunCounter();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.SunCounter)Read((global::BravoNor.Engine.Components.SunCounter)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 33 maps to SuperBlocker.
                case 33:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.SuperBlocker))
                    {
                        var created = new global::BravoNor.Engine.Components.SuperBlocker();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.SuperBlocker)Read((global::BravoNor.Engine.Components.SuperBlocker)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 34 maps to SuperpowerPool.
                case 34:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.SuperpowerPool))
                    {
                        var created = new global::BravoNor.Engine.Components.SuperpowerPool();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.SuperpowerPool)Read((global::BravoNor.Engine.Components.SuperpowerPool)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 35 maps to SuperpowerPoolAssociation.
                case 35:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.SuperpowerPoolAssociation))
                    {
                        var created = new global::BravoNor.Engine.Components.SuperpowerPoolAssociation();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.SuperpowerPoolAssociation)Read((global::BravoNor.Engine.Components.SuperpowerPoolAssociation)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 36 maps to Targets.
                case 36:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Targets))
                    {
                        var created = new global::BravoNor.Engine.Components.Targets();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Targets)Read((global::BravoNor.Engine.Components.Targets)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 37 maps to TurnCounter.
                case 37:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.TurnCounter))
                    {
                        var created = new global::BravoNor.Engine.Components.TurnCounter();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.TurnCounter)Read((global::BravoNor.Engine.Components.TurnCounter)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 38 maps to EffectEntitiesDescriptor.
                case 38:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.EffectEntitiesDescriptor))
                    {
                        var created = new global::BravoNor.Engine.Components.EffectEntitiesDescriptor();
                        ProtoReader.NoteObject(created, source);
                        // After this assignment the old object is not touched again in this
                        // method; only Merge's result is carried forward.
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.EffectEntitiesDescriptor)Read((global::BravoNor.Engine.Components.EffectEntitiesDescriptor)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 39 maps to ScriptedPlay.
                case 39:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.ScriptedPlay))
                    {
                        var created = new global::BravoNor.Engine.Components.ScriptedPlay();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.ScriptedPlay)Read((global::BravoNor.Engine.Components.ScriptedPlay)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 40 maps to OrderedScriptedPlays.
                case 40:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.OrderedScriptedPlays))
                    {
                        var created = new global::BravoNor.Engine.Components.OrderedScriptedPlays();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.OrderedScriptedPlays)Read((global::BravoNor.Engine.Components.OrderedScriptedPlays)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 41 maps to Rarity.
                case 41:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Rarity))
                    {
                        var created = new global::BravoNor.Engine.Components.Rarity();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Rarity)Read((global::BravoNor.Engine.Components.Rarity)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 42 maps to CreateLane.
                case 42:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.CreateLane))
                    {
                        var created = new global::BravoNor.Engine.Components.CreateLane();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.CreateLane)Read((global::BravoNor.Engine.Components.CreateLane)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 43 maps to EffectEntityGrouping.
                case 43:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.EffectEntityGrouping))
                    {
                        var created = new global::BravoNor.Engine.Components.EffectEntityGrouping();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.EffectEntityGrouping)Read((global::BravoNor.Engine.Components.EffectEntityGrouping)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 44 maps to MoveCardToTopOfDeck.
                case 44:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.MoveCardToTopOfDeck))
                    {
                        var created = new global::BravoNor.Engine.Components.MoveCardToTopOfDeck();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.MoveCardToTopOfDeck)Read((global::BravoNor.Engine.Components.MoveCardToTopOfDeck)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 45 maps to ForcedSuperblock.
                case 45:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.ForcedSuperblock))
                    {
                        var created = new global::BravoNor.Engine.Components.ForcedSuperblock();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.ForcedSuperblock)Read((global::BravoNor.Engine.Components.ForcedSuperblock)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 46 maps to Subtypes.
                case 46:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Subtypes))
                    {
                        var created = new global::BravoNor.Engine.Components.Subtypes();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Subtypes)Read((global::BravoNor.Engine.Components.Subtypes)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 47 maps to Tags. Its key 378 is written as 0xFA 0x02.
                case 47:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Tags))
                    {
                        var created = new global::BravoNor.Engine.Components.Tags();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Tags)Read((global::BravoNor.Engine.Components.Tags)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 48 maps to GrantableAbility, the fourth type never constructed here. Its
                // key 386 is written as 0x82 0x03.
                case 48:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.GrantableAbility))
                    {
                        ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof (global::BravoNor.Engine.Components.GrantableAbility));
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, null);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.GrantableAbility)Read((global::BravoNor.Engine.Components.GrantableAbility)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 49 maps to Armor.
                case 49:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Armor))
                    {
                        var created = new global::BravoNor.Engine.Components.Armor();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Armor)Read((global::BravoNor.Engine.Components.Armor)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 50 maps to LaneCombatHistory.
                case 50:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.LaneCombatHistory))
                    {
                        var created = new global::BravoNor.Engine.Components.LaneCombatHistory();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.LaneCombatHistory)Read((global::BravoNor.Engine.Components.LaneCombatHistory)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 51 maps to LethalDamageList. Fields 52 and 53 have no case and go to the
                // default branch.
                case 51:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.LethalDamageList))
                    {
                        var created = new global::BravoNor.Engine.Components.LethalDamageList();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.LethalDamageList)Read((global::BravoNor.Engine.Components.LethalDamageList)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 54 maps to Player. Its key 434 is written as 0xB2 0x03.
                case 54:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Player))
                    {
                        var created = new global::BravoNor.Engine.Components.Player();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Player)Read((global::BravoNor.Engine.Components.Player)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 55 maps to SuperBlockHistory.
                case 55:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.SuperBlockHistory))
                    {
                        var created = new global::BravoNor.Engine.Components.SuperBlockHistory();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.SuperBlockHistory)Read((global::BravoNor.Engine.Components.SuperBlockHistory)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 56 maps to MinHealthSource.
                case 56:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.MinHealthSource))
                    {
                        var created = new global::BravoNor.Engine.Components.MinHealthSource();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.MinHealthSource)Read((global::BravoNor.Engine.Components.MinHealthSource)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 57 maps to EffectValueDescriptor.
                case 57:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.EffectValueDescriptor))
                    {
                        var created = new global::BravoNor.Engine.Components.EffectValueDescriptor();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.EffectValueDescriptor)Read((global::BravoNor.Engine.Components.EffectValueDescriptor)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 58 maps to SplashDamage.
                case 58:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.SplashDamage))
                    {
                        var created = new global::BravoNor.Engine.Components.SplashDamage();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.SplashDamage)Read((global::BravoNor.Engine.Components.SplashDamage)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 59 maps to Multiplier, the fifth and last type never constructed here. Its
                // key 474 is written as 0xDA 0x03.
                case 59:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.Multiplier))
                    {
                        ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof (global::BravoNor.Engine.Components.Multiplier));
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, null);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.Multiplier)Read((global::BravoNor.Engine.Components.Multiplier)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 60 maps to DamageEffectRedirectorContext.
                case 60:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.DamageEffectRedirectorContext))
                    {
                        var created = new global::BravoNor.Engine.Components.DamageEffectRedirectorContext();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.DamageEffectRedirectorContext)Read((global::BravoNor.Engine.Components.DamageEffectRedirectorContext)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 61 maps to ShowTriggeredIcon.
                case 61:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.ShowTriggeredIcon))
                    {
                        var created = new global::BravoNor.Engine.Components.ShowTriggeredIcon();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.ShowTriggeredIcon)Read((global::BravoNor.Engine.Components.ShowTriggeredIcon)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 62 maps to TurnTimer.
                case 62:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.TurnTimer))
                    {
                        var created = new global::BravoNor.Engine.Components.TurnTimer();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.TurnTimer)Read((global::BravoNor.Engine.Components.TurnTimer)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 63 maps to InLimbo. Its key 506 is written as 0xFA 0x03, and the next
                // number, 64, has no case.
                case 63:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.InLimbo))
                    {
                        var created = new global::BravoNor.Engine.Components.InLimbo();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.InLimbo)Read((global::BravoNor.Engine.Components.InLimbo)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 65 maps to CreationSource. Its key 522 is written as 0x8A 0x04.
                case 65:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.CreationSource))
                    {
                        var created = new global::BravoNor.Engine.Components.CreationSource();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.CreationSource)Read((global::BravoNor.Engine.Components.CreationSource)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;
                // Field 66 maps to CardIdQueue and is the highest mapped number. Its key 530 is
                // written as 0x92 0x04, and any larger number goes to the default branch.
                case 66:
                    if (instance != null && !(instance is global::BravoNor.Engine.Components.CardIdQueue))
                    {
                        var created = new global::BravoNor.Engine.Components.CardIdQueue();
                        ProtoReader.NoteObject(created, source);
                        instance = (global::BravoNor.Engine.Component)ProtoReader.Merge(source, instance, created);
                    }
                    token = ProtoReader.StartSubItem(source);
                    instance = (global::BravoNor.Engine.Components.CardIdQueue)Read((global::BravoNor.Engine.Components.CardIdQueue)instance, source);
                    ProtoReader.EndSubItem(token, source);
                    break;

                // Field numbers 12, 52, 53, 64 and anything above 66 land here. They are skipped
                // rather than rejected, so the rest of the message still decodes.
                default:
                    // An unmapped field is fatal only while instance is still null. A message that
                    // starts with field 12 raises the cannot-create error for Component before
                    // anything is skipped, while the same field after field 9 is simply skipped.
                    if (instance == null) ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Component));
                    // SkipField consumes the field's payload according to its wire type, so the
                    // next header is read from the right position instead of from the middle of
                    // the skipped data.
                    source.SkipField();
                    break;
            }
        }
        // Covers a message with no fields when the caller passed null. It also covers a null left
        // behind when every overload that was called returned null.
        if (instance == null) ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::BravoNor.Engine.Component));
        // The returned object differs from the one passed in whenever a mapped field converted it,
        // so callers must use the return value rather than their original reference.
        return instance;
    }
}
