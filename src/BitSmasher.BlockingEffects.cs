/*
 * Serializes a hierarchy of blocking effects to and from protocol buffers using protobuf-net's
 * ProtoWriter and ProtoReader. A base-type Write finds the runtime subtype. It writes that subtype
 * as a length-delimited sub-message under the subtype's field number, with the subtype's own Write
 * called inside it. The matching Read loops over field headers and switches the instance to the
 * right subtype when a subtype field appears, then hands the sub-message to that subtype's Read.
 * Each Read takes an existing instance or null, creates objects lazily, registers new ones with
 * ProtoReader.NoteObject and skips field numbers it does not know. Write and Read must agree on
 * field numbers and on the enum codes used for TargetingPhase.
 */
using BravoNor.Engine;

using System;

using ProtoBuf;
using ProtoBuf.Meta;
using Effects = BravoNor.Engine.Effects;

public sealed partial class BitSmasher : TypeModel {
    /// <summary>
    /// Writes a BlockingEffect by subtype: ChooseTarget, EndOfTurn, MainPhase, Mulligan, Superblock
    /// and Surprise go under fields 1 to 6, tested in that order. The first matching cast wins, so
    /// a class deriving from two of these would be written only under the earlier number. a must
    /// not be null, since the final check calls a.GetType(). A plain BlockingEffect writes nothing,
    /// and an empty message reads back as a new BlockingEffect.
    /// </summary>
    private static void Write(BlockingEffect a, ProtoWriter b) {
        {
            Effects.ChooseTargetBlockingEffect c = a as Effects.ChooseTargetBlockingEffect;
            if (c != null)
            {
                // Example: a ChooseTargetBlockingEffect with Phase Secondary comes out as tag 0x0A
                // (field 1, wire type 2), length 2, then the inner bytes 08 01 written by the
                // subtype Write.
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                // The token from StartSubItem must be handed back to EndSubItem on the same
                // writer, because that is how the writer closes the length prefix of the nested
                // message, so the pair must stay balanced around the nested Write.
                SubItemToken d = ProtoWriter.StartSubItem(null, b);
                Write(c, b);
                ProtoWriter.EndSubItem(d, b);
                // Returning here keeps a matched subtype away from the exact-type check below,
                // which would otherwise throw for it.
                return;
            }
        }
        {
            Effects.EndOfTurnBlockingEffect c = a as Effects.EndOfTurnBlockingEffect;
            if (c != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                SubItemToken d = ProtoWriter.StartSubItem(null, b);
                Write(c, b);
                ProtoWriter.EndSubItem(d, b);
                return;
            }
        }
        {
            Effects.MainPhaseBlockingEffect c = a as Effects.MainPhaseBlockingEffect;
            if (c != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                SubItemToken d = ProtoWriter.StartSubItem(null, b);
                Write(c, b);
                ProtoWriter.EndSubItem(d, b);
                return;
            }
        }
        {
            Effects.MulliganPhaseBlockingEffect c = a as Effects.MulliganPhaseBlockingEffect;
            if (c != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, b);
                SubItemToken d = ProtoWriter.StartSubItem(null, b);
                Write(c, b);
                ProtoWriter.EndSubItem(d, b);
                return;
            }
        }
        {
            Effects.SuperblockPhaseBlockingEffect c = a as Effects.SuperblockPhaseBlockingEffect;
            if (c != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, b);
                SubItemToken d = ProtoWriter.StartSubItem(null, b);
                Write(c, b);
                ProtoWriter.EndSubItem(d, b);
                return;
            }
        }
        {
            Effects.SurprisePhaseBlockingEffect c = a as Effects.SurprisePhaseBlockingEffect;
            if (c != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, b);
                SubItemToken d = ProtoWriter.StartSubItem(null, b);
                Write(c, b);
                ProtoWriter.EndSubItem(d, b);
                return;
            }
        }
        // Reached only when no listed subtype matched. An exact BlockingEffect passes silently,
        // and any other subclass is rejected through ThrowUnexpectedSubtype.
        if (a.GetType() != typeof(BlockingEffect))
        {
            ThrowUnexpectedSubtype(typeof(BlockingEffect), a.GetType());
        }
    }
    
    /// <summary>
    /// Reads a BlockingEffect message into a, or into a new object when a is null, and returns the
    /// possibly replaced instance, so callers must use the return value. Fields 1 to 6 select the
    /// subtype with the same numbering Write uses.
    /// </summary>
    private static BlockingEffect Read(BlockingEffect a, ProtoReader b) {
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-message, which ends
        // the loop.
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num)
            {
                case 1: 
                {
                    // When a already exists but is not the subtype named by this field number, a
                    // fresh subtype instance is created and ProtoReader.Merge carries the existing
                    // object's data into it, so the object changes type without losing what was
                    // already read. If a is null this step is skipped and the subtype Read creates
                    // the instance itself.
                    if (a != null && (true && a is not Effects.ChooseTargetBlockingEffect) ) {
                        Effects.ChooseTargetBlockingEffect created = new Effects.ChooseTargetBlockingEffect();
                        ProtoReader.NoteObject(created, b);
                        a = (BlockingEffect) ProtoReader.Merge(b, a, created);
                    }

                    SubItemToken d = ProtoReader.StartSubItem(b);
                    // The cast sees either null, which the subtype Read turns into a new instance,
                    // or the subtype instance produced by the step above.
                    a = Read((Effects.ChooseTargetBlockingEffect) (a as BlockingEffect), b);
                    ProtoReader.EndSubItem(d, b);
                    // continue bypasses the fallback below, so a recognised field is never also
                    // passed to SkipField.
                    continue;
                }
                case 2: 
                {
                    if (a != null && (true && a is not Effects.EndOfTurnBlockingEffect) ) {
                        Effects.EndOfTurnBlockingEffect created = new Effects.EndOfTurnBlockingEffect();
                        ProtoReader.NoteObject(created, b);
                        a = (BlockingEffect) ProtoReader.Merge(b, a, created);
                    }

                    SubItemToken d = ProtoReader.StartSubItem(b);
                    a = Read((Effects.EndOfTurnBlockingEffect) (a as BlockingEffect), b);
                    ProtoReader.EndSubItem(d, b);
                    continue;
                }
                case 3: 
                {
                    if (a != null && (true && a is not Effects.MainPhaseBlockingEffect) ) {
                        Effects.MainPhaseBlockingEffect created = new Effects.MainPhaseBlockingEffect();
                        ProtoReader.NoteObject(created, b);
                        a = (BlockingEffect) ProtoReader.Merge(b, a, created);
                    }

                    SubItemToken d = ProtoReader.StartSubItem(b);
                    a = Read((Effects.MainPhaseBlockingEffect) (a as BlockingEffect), b);
                    ProtoReader.EndSubItem(d, b);
                    continue;
                }
                case 4: 
                {
                    if (a != null && (true && a is not Effects.MulliganPhaseBlockingEffect) ) {
                        Effects.MulliganPhaseBlockingEffect created = new Effects.MulliganPhaseBlockingEffect();
                        ProtoReader.NoteObject(created, b);
                        a = (BlockingEffect) ProtoReader.Merge(b, a, created);
                    }

                    SubItemToken d = ProtoReader.StartSubItem(b);
                    a = Read((Effects.MulliganPhaseBlockingEffect) (a as BlockingEffect), b);
                    ProtoReader.EndSubItem(d, b);
                    continue;
                }
                case 5: 
                {
                    if (a != null && (true && a is not Effects.SuperblockPhaseBlockingEffect) ) {
                        Effects.SuperblockPhaseBlockingEffect created = new Effects.SuperblockPhaseBlockingEffect();
                        ProtoReader.NoteObject(created, b);
                        a = (BlockingEffect) ProtoReader.Merge(b, a, created);
                    }

                    SubItemToken d = ProtoReader.StartSubItem(b);
                    a = Read((Effects.SuperblockPhaseBlockingEffect) (a as BlockingEffect), b);
                    ProtoReader.EndSubItem(d, b);
                    continue;
                }
                case 6: 
                {
                    if (a != null && (true && a is not Effects.SurprisePhaseBlockingEffect) ) {
                        Effects.SurprisePhaseBlockingEffect created = new Effects.SurprisePhaseBlockingEffect();
                        ProtoReader.NoteObject(created, b);
                        a = (BlockingEffect) ProtoReader.Merge(b, a, created);
                    }

                    SubItemToken d = ProtoReader.StartSubItem(b);
                    a = Read((Effects.SurprisePhaseBlockingEffect) (a as BlockingEffect), b);
                    ProtoReader.EndSubItem(d, b);
                    continue;
                }
            }

            // Any other field number is unknown at this level. A base instance is still created if
            // none exists, so the message yields an object, and the field's payload is then
            // skipped.
            if (a == null) {
                a = new BlockingEffect();
                ProtoReader.NoteObject(a, b);
            }
            // SkipField consumes the payload according to its wire type, keeping the reader
            // aligned on the next header.
            b.SkipField();
        }

        // An empty message, which is what a plain BlockingEffect writes, still produces a
        // BlockingEffect, so this Read never returns null.
        if (a == null) {
            a = new BlockingEffect();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }
    
    /// <summary>
    /// Same dispatch for UnresolvableBlockingEffect, with ConcedeEffect under field 1 and
    /// LoseEffect under field 2. A plain UnresolvableBlockingEffect writes no fields, and a must
    /// not be null for the same GetType reason.
    /// </summary>
    private static void Write(UnresolvableBlockingEffect a, ProtoWriter b) {
        {
            Effects.ConcedeEffect c = a as Effects.ConcedeEffect;
            if (c != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                SubItemToken d = ProtoWriter.StartSubItem(null, b);
                Write(c, b);
                ProtoWriter.EndSubItem(d, b);
                return;
            }
        }
        {
            Effects.LoseEffect c = a as Effects.LoseEffect;
            if (c != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                SubItemToken d = ProtoWriter.StartSubItem(null, b);
                Write(c, b);
                ProtoWriter.EndSubItem(d, b);
                return;
            }
        }
        if (a.GetType() != typeof(UnresolvableBlockingEffect))
        {
            ThrowUnexpectedSubtype(typeof(UnresolvableBlockingEffect), a.GetType());
        }
    }
    
    /// <summary>
    /// Mirrors the BlockingEffect Read for fields 1 and 2. The same type change through
    /// ProtoReader.Merge applies when the existing instance is the other subtype or the base type,
    /// and the returned instance is never null.
    /// </summary>
    private static UnresolvableBlockingEffect Read(UnresolvableBlockingEffect a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num)
            {
                case 1: 
                {
                    if (a != null && (true && a is not Effects.ConcedeEffect) ) {
                        Effects.ConcedeEffect created = new Effects.ConcedeEffect();
                        ProtoReader.NoteObject(created, b);
                        a = (UnresolvableBlockingEffect) ProtoReader.Merge(b, a, created);
                    }

                    SubItemToken d = ProtoReader.StartSubItem(b);
                    // As in the BlockingEffect Read, the cast sees either null or the instance
                    // created just above.
                    a = Read((Effects.ConcedeEffect) (a as UnresolvableBlockingEffect), b);
                    ProtoReader.EndSubItem(d, b);
                    continue;
                }
                case 2: 
                {
                    if (a != null && (true && a is not Effects.LoseEffect) ) {
                        Effects.LoseEffect created = new Effects.LoseEffect();
                        ProtoReader.NoteObject(created, b);
                        a = (UnresolvableBlockingEffect) ProtoReader.Merge(b, a, created);
                    }

                    SubItemToken d = ProtoReader.StartSubItem(b);
                    a = Read((Effects.LoseEffect) (a as UnresolvableBlockingEffect), b);
                    ProtoReader.EndSubItem(d, b);
                    continue;
                }
            }

            if (a == null) {
                a = new UnresolvableBlockingEffect();
                ProtoReader.NoteObject(a, b);
            }
            b.SkipField();
        }

        if (a == null) {
            a = new UnresolvableBlockingEffect();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }
    
    /// <summary>
    /// NullEffect carries no fields, so writing it only checks that the runtime type is exactly
    /// NullEffect.
    /// </summary>
    private static void Write(Effects.NullEffect a, ProtoWriter b) {
        if (a.GetType() != typeof(Effects.NullEffect))
        {
            ThrowUnexpectedSubtype(typeof(Effects.NullEffect), a.GetType());
        }
    }
    
    /// <summary>
    /// Consumes and discards every field in the message. The result is a itself or a new
    /// NullEffect, never null.
    /// </summary>
    private static Effects.NullEffect Read(Effects.NullEffect a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            if (a == null) {
                a = new Effects.NullEffect();
                ProtoReader.NoteObject(a, b);
            }
            b.SkipField();
        }

        if (a == null) {
            a = new Effects.NullEffect();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }
    
    /// <summary>
    /// Writes Phase as field 1, a varint, on every call, even for the first enum member, mapping
    /// Primary to 0 and Secondary to 1.
    /// </summary>
    private static void Write(Effects.ChooseTargetBlockingEffect a, ProtoWriter b) {
        if (a.GetType() != typeof(Effects.ChooseTargetBlockingEffect))
        {
            ThrowUnexpectedSubtype(typeof(Effects.ChooseTargetBlockingEffect), a.GetType());
        }
        Effects.TargetingPhase f = a.Phase;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        // The mapping is an explicit table rather than a cast of the enum value, so the wire codes
        // stay 0 and 1 whatever numbers the enum members have. The Read below must use the same
        // table.
        switch (f)
        {
            case Effects.TargetingPhase.Primary: 
            {
                ProtoWriter.WriteInt32(0, b);
                break;
            }

            case Effects.TargetingPhase.Secondary: 
            {
                ProtoWriter.WriteInt32(1, b);
                break;
            }

            // Any other TargetingPhase value, such as one cast from an out-of-range int, goes to
            // ThrowEnumException instead of being written.
            default: 
            ProtoWriter.ThrowEnumException(b, f);
            break;
        }
    }
    
    /// <summary>
    /// Reads field 1 into Phase through the inverse table, 0 to Primary and 1 to Secondary, and any
    /// other code goes to ThrowEnumException. Example: inner bytes 08 01 set Phase to Secondary.
    /// </summary>
    private static Effects.ChooseTargetBlockingEffect Read(Effects.ChooseTargetBlockingEffect a, ProtoReader b) {
        // Holds the decoded phase, which is only copied into a.Phase after field 1 has been read.
        // A message without field 1 leaves Phase as the new or existing instance already had it.
        Effects.TargetingPhase c = default;
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num)
            {
                case 1: 
                {
                    if (a == null) {
                        a = new Effects.ChooseTargetBlockingEffect();
                        ProtoReader.NoteObject(a, b);
                    }
                    int num2 = b.ReadInt32();
                    switch (num2)
                    {
                        case 0: 
                        {
                            c = Effects.TargetingPhase.Primary;
                            break;
                        }

                        case 1: 
                        {
                            c = Effects.TargetingPhase.Secondary;
                            break;
                        }

                        default: 
                        b.ThrowEnumException(typeof(Effects.TargetingPhase), num2);
                        break;
                    }

                    // If field 1 appears more than once, each occurrence overwrites Phase, so the
                    // last one wins.
                    a.Phase = c;
                    continue;
                }
            }

            // Unknown fields are skipped, but they still force an instance to exist.
            if (a == null) {
                a = new Effects.ChooseTargetBlockingEffect();
                ProtoReader.NoteObject(a, b);
            }
            b.SkipField();
        }

        if (a == null) {
            a = new Effects.ChooseTargetBlockingEffect();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }
    
    /// <summary>
    /// EndOfTurn, MainPhase, Mulligan and Surprise effects carry no fields. Each of their pairs
    /// only checks the exact type on write and discards all fields on read.
    /// </summary>
    private static void Write(Effects.EndOfTurnBlockingEffect a, ProtoWriter b) {
        if (a.GetType() != typeof(Effects.EndOfTurnBlockingEffect))
        {
            ThrowUnexpectedSubtype(typeof(Effects.EndOfTurnBlockingEffect), a.GetType());
        }
    }
    
    private static Effects.EndOfTurnBlockingEffect Read(Effects.EndOfTurnBlockingEffect a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            if (a == null) {
                a = new Effects.EndOfTurnBlockingEffect();
                ProtoReader.NoteObject(a, b);
            }
            b.SkipField();
        }

        if (a == null) {
            a = new Effects.EndOfTurnBlockingEffect();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }
    
    private static void Write(Effects.MainPhaseBlockingEffect a, ProtoWriter b) {
        if (a.GetType() != typeof(Effects.MainPhaseBlockingEffect))
        {
            ThrowUnexpectedSubtype(typeof(Effects.MainPhaseBlockingEffect), a.GetType());
        }
    }
    
    private static Effects.MainPhaseBlockingEffect Read(Effects.MainPhaseBlockingEffect a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            if (a == null) {
                a = new Effects.MainPhaseBlockingEffect();
                ProtoReader.NoteObject(a, b);
            }
            b.SkipField();
        }

        if (a == null) {
            a = new Effects.MainPhaseBlockingEffect();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }
    
    private static void Write(Effects.MulliganPhaseBlockingEffect a, ProtoWriter b) {
        if (a.GetType() != typeof(Effects.MulliganPhaseBlockingEffect))
        {
            ThrowUnexpectedSubtype(typeof(Effects.MulliganPhaseBlockingEffect), a.GetType());
        }
    }
    
    private static Effects.MulliganPhaseBlockingEffect Read(Effects.MulliganPhaseBlockingEffect a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            if (a == null) {
                a = new Effects.MulliganPhaseBlockingEffect();
                ProtoReader.NoteObject(a, b);
            }
            b.SkipField();
        }

        if (a == null) {
            a = new Effects.MulliganPhaseBlockingEffect();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }
    
    /// <summary>
    /// Writes DrawnCardId as field 1, an int32 varint, even when it is zero. Protobuf encodes a
    /// negative int32 varint sign-extended, so a negative id would take ten bytes on the wire.
    /// </summary>
    private static void Write(Effects.SuperblockPhaseBlockingEffect a, ProtoWriter b) {
        if (a.GetType() != typeof(Effects.SuperblockPhaseBlockingEffect))
        {
            ThrowUnexpectedSubtype(typeof(Effects.SuperblockPhaseBlockingEffect), a.GetType());
        }
        int num = (int) a.DrawnCardId;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        ProtoWriter.WriteInt32(num, b);
    }
    
    /// <summary>
    /// Reads field 1 back into DrawnCardId, where the last occurrence wins. A message without field
    /// 1 leaves the id as the new or existing instance had it.
    /// </summary>
    private static Effects.SuperblockPhaseBlockingEffect Read(Effects.SuperblockPhaseBlockingEffect a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num)
            {
                case 1: 
                {
                    if (a == null) {
                        a = new Effects.SuperblockPhaseBlockingEffect();
                        ProtoReader.NoteObject(a, b);
                    }
                    int num2 = b.ReadInt32();
                    a.DrawnCardId = num2;
                    continue;
                }
            }

            if (a == null) {
                a = new Effects.SuperblockPhaseBlockingEffect();
                ProtoReader.NoteObject(a, b);
            }
            b.SkipField();
        }

        if (a == null) {
            a = new Effects.SuperblockPhaseBlockingEffect();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }
    
    private static void Write(Effects.SurprisePhaseBlockingEffect a, ProtoWriter b) {
        if (a.GetType() != typeof(Effects.SurprisePhaseBlockingEffect))
        {
            ThrowUnexpectedSubtype(typeof(Effects.SurprisePhaseBlockingEffect), a.GetType());
        }
    }
    
    private static Effects.SurprisePhaseBlockingEffect Read(Effects.SurprisePhaseBlockingEffect a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            if (a == null) {
                a = new Effects.SurprisePhaseBlockingEffect();
                ProtoReader.NoteObject(a, b);
            }
            b.SkipField();
        }

        if (a == null) {
            a = new Effects.SurprisePhaseBlockingEffect();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }
    
    /// <summary>
    /// Same layout as the Superblock pair, with NumCardsToCreate as field 1, an int32 varint. For
    /// example, 3 cards is written as 08 03.
    /// </summary>
    private static void Write(Effects.PrepopulateCardPoolEffect a, ProtoWriter b) {
        if (a.GetType() != typeof(Effects.PrepopulateCardPoolEffect))
        {
            ThrowUnexpectedSubtype(typeof(Effects.PrepopulateCardPoolEffect), a.GetType());
        }
        int num = (int) a.NumCardsToCreate;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        ProtoWriter.WriteInt32(num, b);
    }
    
    /// <summary>
    /// Restores NumCardsToCreate from field 1. Unknown fields are skipped, and an empty message
    /// returns an instance whose count is unchanged.
    /// </summary>
    private static Effects.PrepopulateCardPoolEffect Read(Effects.PrepopulateCardPoolEffect a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num)
            {
                case 1: 
                {
                    if (a == null) {
                        a = new Effects.PrepopulateCardPoolEffect();
                        ProtoReader.NoteObject(a, b);
                    }
                    int num2 = b.ReadInt32();
                    a.NumCardsToCreate = num2;
                    continue;
                }
            }

            if (a == null) {
                a = new Effects.PrepopulateCardPoolEffect();
                ProtoReader.NoteObject(a, b);
            }
            b.SkipField();
        }

        if (a == null) {
            a = new Effects.PrepopulateCardPoolEffect();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }
    
    /// <summary>
    /// Unlike the dispatchers above, this one does not return after writing the
    /// ExtraAttackInLaneEffect sub-message under field 1. The base fields 2 and 3 follow in the
    /// same message, so a subtype instance carries both its own sub-message and the shared damage
    /// and fighter values.
    /// </summary>
    private static void Write(Effects.AttackInLaneEffect a, ProtoWriter b) {
        // A plain AttackInLaneEffect skips the sub-message, and any other subclass throws before
        // the base fields are written.
        Effects.ExtraAttackInLaneEffect c = a as Effects.ExtraAttackInLaneEffect;
        if (c != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, b);
            SubItemToken d = ProtoWriter.StartSubItem(null, b);
            Write(c, b);
            ProtoWriter.EndSubItem(d, b);
        }
        else if (a.GetType() != typeof(Effects.AttackInLaneEffect))
        {
            ThrowUnexpectedSubtype(typeof(Effects.AttackInLaneEffect), a.GetType());
        }
        // DamageAmount is written as field 2 and AttackAsFighter as field 3 on every call,
        // including 0 and false. Example: damage 2 with AttackAsFighter true gives 10 02 18 01.
        int damage = a.DamageAmount;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
        ProtoWriter.WriteInt32(damage, b);
        bool asFighter = a.AttackAsFighter;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
        ProtoWriter.WriteBoolean(asFighter, b);
    }
}
