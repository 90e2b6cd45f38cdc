/*
 * Reads a NonBlockingEffect from a protobuf stream, where the field number that wraps the data
 * decides which derived effect type is built. Fields 1 to 80, except 4, each carry one derived
 * effect type as a length-delimited sub-message. The single Read method loops over field headers.
 * For each one it swaps obj for an instance of the announced type when obj is not one already,
 * then hands the sub-message to the BitSmasher.Read overload for that type between StartSubItem
 * and EndSubItem. Field numbers without a branch are skipped, and a plain NonBlockingEffect is
 * created whenever nothing else was built, so the method never returns null.
 */
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class BitSmasher : TypeModel
{
    /// <summary>
    /// Reads protobuf data into obj, which may be null or an instance of any NonBlockingEffect
    /// type, and returns the object that holds the data. Callers must use the return value, because
    /// it can be a different instance from the argument, even of a different type. ReadFieldHeader
    /// is called at once, so the reader must already be at the first field of this message. The
    /// loop stops when the header read returns zero or less.
    /// </summary>
    private static BravoNor.Engine.NonBlockingEffect Read(BravoNor.Engine.NonBlockingEffect obj, ProtoReader reader)
    {
        // num holds the current field number and alone selects the concrete effect type. Each
        // number used below must therefore mean the same effect type on the writing side as it
        // does here.
        int num;
        // ReadFieldHeader yields the next field number, or zero once the current message has no
        // more fields, which ends the loop. Each branch ends with continue and tests a distinct
        // number, so a given field is handled by exactly one branch or by the skip at the bottom.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            // Field 1 wraps a PrepopulateCardPoolEffect. Every non-generic branch below follows
            // this same pattern: convert obj if it is the wrong type, open the sub-message, read
            // it with the type's own Read overload, close the sub-message, and keep the result as
            // obj.
            if (num == 1)
            {
                // Conversion happens only when obj already exists and is some other type. A null
                // obj skips this block, passes through the cast below as null and reaches the
                // subtype's Read overload as null. If obj is already this type, for example
                // because field 1 appeared twice, the existing instance is reused and handed to
                // the subtype reader again. The is test also accepts any type derived from
                // PrepopulateCardPoolEffect.
                if (obj != null && !(obj is BravoNor.Engine.Effects.PrepopulateCardPoolEffect))
                {
                    // A fresh instance of the announced type is built with its parameterless
                    // constructor; it will take over from the current object.
                    BravoNor.Engine.Effects.PrepopulateCardPoolEffect newEffect = new BravoNor.Engine.Effects.PrepopulateCardPoolEffect();
                    // NoteObject tells the reader about the new instance right after it is
                    // constructed. Every construction path in this method makes this same call,
                    // before any data is merged or read into the instance.
                    ProtoReader.NoteObject(newEffect, reader);
                    // ProtoReader.Merge is given the old object as source and the new one as
                    // target, so that state already held by obj goes into the new instance. The
                    // cast back to NonBlockingEffect is needed because Merge returns object.
                    // Example: a stream holding field 3 then field 1 first produces a BuffEffect,
                    // and on field 1 this line moves it into a new PrepopulateCardPoolEffect.
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                // After the conversion step obj is either null or a PrepopulateCardPoolEffect, so
                // this cast cannot fail.
                BravoNor.Engine.Effects.PrepopulateCardPoolEffect prepopulateCardPoolEffect = (BravoNor.Engine.Effects.PrepopulateCardPoolEffect)obj;
                // StartSubItem reads the length prefix of the nested message and limits the reader
                // to it. The token it returns must be passed to the matching EndSubItem, and the
                // two calls must stay paired around the subtype read.
                SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
                // The overload is chosen by the static type of the argument, so this call reads
                // the nested message's fields with PrepopulateCardPoolEffect's own numbering.
                // Those numbers are independent of the 1 to 80 used at this level.
                BravoNor.Engine.Effects.PrepopulateCardPoolEffect prepopulateCardPoolEffect2 = BitSmasher.Read(prepopulateCardPoolEffect, reader);
                // EndSubItem closes the nested message and returns the reader to the bounds of the
                // outer message. The next ReadFieldHeader then sees the following field of this
                // message rather than a field of the nested one.
                ProtoReader.EndSubItem(subItemToken, reader);
                // The subtype reader's return value is what holds the data, whether or not it is
                // the same object that went in, so it replaces obj.
                obj = prepopulateCardPoolEffect2;
                // continue skips the remaining tests and the SkipField at the bottom. Without it,
                // control would reach reader.SkipField for a field whose data has already been
                // consumed.
                continue;
            }
            // Field 2 wraps an AttackInLaneEffect, handled the same way as field 1. Trace: with
            // obj null on entry and a stream holding only field 2, the test below is false and
            // null is cast and passed to the AttackInLaneEffect reader. Its result becomes the
            // return value, or a plain NonBlockingEffect if that result is null.
            if (num == 2)
            {
                // Converting here discards the old object's concrete type. The last field with a
                // branch, not the first, therefore decides the type of the returned effect.
                if (obj != null && !(obj is BravoNor.Engine.Effects.AttackInLaneEffect))
                {
                    BravoNor.Engine.Effects.AttackInLaneEffect newEffect = new BravoNor.Engine.Effects.AttackInLaneEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                // A non-null obj is an AttackInLaneEffect at this point, either already or through
                // the conversion above.
                BravoNor.Engine.Effects.AttackInLaneEffect attackInLaneEffect = (BravoNor.Engine.Effects.AttackInLaneEffect)obj;
                // Each branch keeps its own token variable; a token from one branch must never be
                // ended in another.
                SubItemToken subItemToken2 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.AttackInLaneEffect attackInLaneEffect2 = BitSmasher.Read(attackInLaneEffect, reader);
                ProtoReader.EndSubItem(subItemToken2, reader);
                obj = attackInLaneEffect2;
                continue;
            }
            // Field 3 wraps a BuffEffect. Trace for a duplicate: fields 3 then 3 build a
            // BuffEffect on the first, if obj did not already qualify. On the second, obj is
            // already a BuffEffect, so no new object is made and the same instance goes to the
            // BuffEffect reader for the second sub-message.
            if (num == 3)
            {
                // Only a non-null object of another type triggers construction and Merge; null and
                // existing BuffEffect instances go straight to the cast.
                if (obj != null && !(obj is BravoNor.Engine.Effects.BuffEffect))
                {
                    BravoNor.Engine.Effects.BuffEffect newEffect = new BravoNor.Engine.Effects.BuffEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.BuffEffect buffEffect = (BravoNor.Engine.Effects.BuffEffect)obj;
                SubItemToken subItemToken3 = ProtoReader.StartSubItem(reader);
                // Whatever this call returns becomes obj, so a later field in the same message
                // works on that result.
                BravoNor.Engine.Effects.BuffEffect buffEffect2 = BitSmasher.Read(buffEffect, reader);
                ProtoReader.EndSubItem(subItemToken3, reader);
                obj = buffEffect2;
                continue;
            }
            // Field 5 wraps a ChargeBlockMeterEffect. No branch tests for field 4, so a field 4 in
            // the stream reaches the SkipField at the bottom and its data is discarded without
            // changing obj's type.
            if (num == 5)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.ChargeBlockMeterEffect))
                {
                    BravoNor.Engine.Effects.ChargeBlockMeterEffect newEffect = new BravoNor.Engine.Effects.ChargeBlockMeterEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    // Merge runs before the sub-message is opened, so the old object's state
                    // enters the new instance first, and the field 5 data is read on top of it
                    // afterwards.
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.ChargeBlockMeterEffect chargeBlockMeterEffect = (BravoNor.Engine.Effects.ChargeBlockMeterEffect)obj;
                SubItemToken subItemToken4 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.ChargeBlockMeterEffect chargeBlockMeterEffect2 = BitSmasher.Read(chargeBlockMeterEffect, reader);
                ProtoReader.EndSubItem(subItemToken4, reader);
                obj = chargeBlockMeterEffect2;
                continue;
            }
            // Field 6 wraps a CheckDeathEffect. Trace: if obj arrives as a ChargeBlockMeterEffect
            // and the stream holds field 6, a new CheckDeathEffect is created and noted. The
            // ChargeBlockMeterEffect is merged into it, and the nested data is read into the
            // result.
            if (num == 6)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.CheckDeathEffect))
                {
                    BravoNor.Engine.Effects.CheckDeathEffect newEffect = new BravoNor.Engine.Effects.CheckDeathEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                // A direct cast rather than as is used; it is safe because the preceding block
                // guarantees null or a CheckDeathEffect.
                BravoNor.Engine.Effects.CheckDeathEffect checkDeathEffect = (BravoNor.Engine.Effects.CheckDeathEffect)obj;
                SubItemToken subItemToken5 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.CheckDeathEffect checkDeathEffect2 = BitSmasher.Read(checkDeathEffect, reader);
                ProtoReader.EndSubItem(subItemToken5, reader);
                obj = checkDeathEffect2;
                continue;
            }
            // Field 7 wraps a CheckFrenzyEffect, with the same convert, open, read, close and
            // replace sequence as field 1.
            if (num == 7)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.CheckFrenzyEffect))
                {
                    BravoNor.Engine.Effects.CheckFrenzyEffect newEffect = new BravoNor.Engine.Effects.CheckFrenzyEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.CheckFrenzyEffect checkFrenzyEffect = (BravoNor.Engine.Effects.CheckFrenzyEffect)obj;
                SubItemToken subItemToken6 = ProtoReader.StartSubItem(reader);
                // The CheckFrenzyEffect reader runs inside the limit set by StartSubItem, so it
                // cannot read past the end of this nested message into the next outer field.
                BravoNor.Engine.Effects.CheckFrenzyEffect checkFrenzyEffect2 = BitSmasher.Read(checkFrenzyEffect, reader);
                ProtoReader.EndSubItem(subItemToken6, reader);
                obj = checkFrenzyEffect2;
                continue;
            }
            // Field 8 wraps a CheckSuperBlockEffect. If a stream carries field 8 after, say, field
            // 7, the CheckFrenzyEffect built earlier is merged into a new CheckSuperBlockEffect
            // here, and that new object is what is returned unless a later field changes it again.
            if (num == 8)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.CheckSuperBlockEffect))
                {
                    BravoNor.Engine.Effects.CheckSuperBlockEffect newEffect = new BravoNor.Engine.Effects.CheckSuperBlockEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.CheckSuperBlockEffect checkSuperBlockEffect = (BravoNor.Engine.Effects.CheckSuperBlockEffect)obj;
                SubItemToken subItemToken7 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.CheckSuperBlockEffect checkSuperBlockEffect2 = BitSmasher.Read(checkSuperBlockEffect, reader);
                ProtoReader.EndSubItem(subItemToken7, reader);
                obj = checkSuperBlockEffect2;
                continue;
            }
            // Field 9 wraps a PhaseEffect<ChooseTargetPhaseEndRecord>. This branch runs the same
            // type test as the others, but it never constructs the closed generic type.
            if (num == 9)
            {
                // The test is only reached with a non-null obj of another type, for example a
                // CheckDeathEffect read from an earlier field 6.
                if (obj != null && !(obj is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseEndRecord>))
                {
                    // Instead of building a new object, TypeModel.ThrowCannotCreateInstance is
                    // invoked with the closed generic type. It throws, so converting an existing
                    // object of another type into this one ends the read with an exception.
                    TypeModel.ThrowCannotCreateInstance(typeof(BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseEndRecord>));
                    // Merge is passed null as its target here, since no new instance exists on
                    // this path.
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, null);
                }
                // When obj is null or already this PhaseEffect type, the conversion block is
                // skipped and obj is cast and passed on. A null obj reaches the generic type's
                // Read overload as null, which is the only way a fresh object of this type can
                // come out of this branch.
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseEndRecord> phaseEffect = (BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseEndRecord>)obj;
                SubItemToken subItemToken8 = ProtoReader.StartSubItem(reader);
                // The overload taking PhaseEffect<ChooseTargetPhaseEndRecord> reads the nested
                // fields; its result replaces obj below.
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseEndRecord> phaseEffect2 = BitSmasher.Read(phaseEffect, reader);
                ProtoReader.EndSubItem(subItemToken8, reader);
                obj = phaseEffect2;
                continue;
            }
            // Field 10 wraps a PhaseEffect<ChooseTargetPhaseStartRecord> and follows the field 9
            // pattern. It converts nothing, and it calls ThrowCannotCreateInstance when obj is a
            // different, non-null effect.
            if (num == 10)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseStartRecord>))
                {
                    // As in field 9, this call stands where the other branches construct and note
                    // a new instance.
                    TypeModel.ThrowCannotCreateInstance(typeof(BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseStartRecord>));
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, null);
                }
                // Null or an existing PhaseEffect<ChooseTargetPhaseStartRecord> arrives here
                // unchanged and is passed to its reader.
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseStartRecord> phaseEffect3 = (BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseStartRecord>)obj;
                SubItemToken subItemToken9 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseStartRecord> phaseEffect4 = BitSmasher.Read(phaseEffect3, reader);
                ProtoReader.EndSubItem(subItemToken9, reader);
                obj = phaseEffect4;
                continue;
            }
            // Field 11 wraps a CombatPhaseEndEffect and uses the constructing pattern of field 1
            // again, so any other non-null effect type is merged into a new CombatPhaseEndEffect.
            if (num == 11)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.CombatPhaseEndEffect))
                {
                    BravoNor.Engine.Effects.CombatPhaseEndEffect newEffect = new BravoNor.Engine.Effects.CombatPhaseEndEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    // Merge receives the object as it stands after all earlier fields of this
                    // message, so everything read so far, not only the last sub-message, is
                    // offered to the new instance.
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.CombatPhaseEndEffect combatPhaseEndEffect = (BravoNor.Engine.Effects.CombatPhaseEndEffect)obj;
                SubItemToken subItemToken10 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.CombatPhaseEndEffect combatPhaseEndEffect2 = BitSmasher.Read(combatPhaseEndEffect, reader);
                ProtoReader.EndSubItem(subItemToken10, reader);
                obj = combatPhaseEndEffect2;
                continue;
            }
            // Field 12 wraps a CombatPhasePreStartEffect. Trace: obj null, stream holds field 12
            // then field 13. The first pass reads a CombatPhasePreStartEffect via its reader. The
            // second pass finds it is not a CombatPhaseStartEffect, so it builds one, merges the
            // first into it and reads field 13.
            if (num == 12)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.CombatPhasePreStartEffect))
                {
                    BravoNor.Engine.Effects.CombatPhasePreStartEffect newEffect = new BravoNor.Engine.Effects.CombatPhasePreStartEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.CombatPhasePreStartEffect combatPhasePreStartEffect = (BravoNor.Engine.Effects.CombatPhasePreStartEffect)obj;
                SubItemToken subItemToken11 = ProtoReader.StartSubItem(reader);
                // The CombatPhasePreStartEffect overload receives either null or the instance
                // prepared above, and its result replaces obj.
                BravoNor.Engine.Effects.CombatPhasePreStartEffect combatPhasePreStartEffect2 = BitSmasher.Read(combatPhasePreStartEffect, reader);
                ProtoReader.EndSubItem(subItemToken11, reader);
                obj = combatPhasePreStartEffect2;
                continue;
            }
            // Field 13 wraps a CombatPhaseStartEffect, with the same conversion and sub-message
            // handling as field 1.
            if (num == 13)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.CombatPhaseStartEffect))
                {
                    BravoNor.Engine.Effects.CombatPhaseStartEffect newEffect = new BravoNor.Engine.Effects.CombatPhaseStartEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.CombatPhaseStartEffect combatPhaseStartEffect = (BravoNor.Engine.Effects.CombatPhaseStartEffect)obj;
                SubItemToken subItemToken12 = ProtoReader.StartSubItem(reader);
                // The token opened just above is closed right after this read, so nested data for
                // field 13 can never leak into the header loop.
                BravoNor.Engine.Effects.CombatPhaseStartEffect combatPhaseStartEffect2 = BitSmasher.Read(combatPhaseStartEffect, reader);
                ProtoReader.EndSubItem(subItemToken12, reader);
                obj = combatPhaseStartEffect2;
                continue;
            }
            // Field 14 wraps a CreateCardEffect. A non-null obj that is already a
            // CreateCardEffect, or of a type derived from it, is kept as it is.
            if (num == 14)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.CreateCardEffect))
                {
                    BravoNor.Engine.Effects.CreateCardEffect newEffect = new BravoNor.Engine.Effects.CreateCardEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    // The new CreateCardEffect becomes obj only after Merge returns, so if Merge
                    // fails, obj still refers to the old instance at that point.
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.CreateCardEffect createCardEffect = (BravoNor.Engine.Effects.CreateCardEffect)obj;
                SubItemToken subItemToken13 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.CreateCardEffect createCardEffect2 = BitSmasher.Read(createCardEffect, reader);
                ProtoReader.EndSubItem(subItemToken13, reader);
                obj = createCardEffect2;
                continue;
            }
            // Field 15 wraps a CreateCardFromSubsetEffect. The is test is by type compatibility,
            // so any type derived from CreateCardFromSubsetEffect also counts as already
            // converted.
            if (num == 15)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.CreateCardFromSubsetEffect))
                {
                    BravoNor.Engine.Effects.CreateCardFromSubsetEffect newEffect = new BravoNor.Engine.Effects.CreateCardFromSubsetEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.CreateCardFromSubsetEffect createCardFromSubsetEffect = (BravoNor.Engine.Effects.CreateCardFromSubsetEffect)obj;
                SubItemToken subItemToken14 = ProtoReader.StartSubItem(reader);
                // The nested message is read by the CreateCardFromSubsetEffect overload; the outer
                // loop resumes only after EndSubItem.
                BravoNor.Engine.Effects.CreateCardFromSubsetEffect createCardFromSubsetEffect2 = BitSmasher.Read(createCardFromSubsetEffect, reader);
                ProtoReader.EndSubItem(subItemToken14, reader);
                obj = createCardFromSubsetEffect2;
                continue;
            }
            // Field 16 wraps a CreateCardInDeckEffect, handled with the construct, note, merge,
            // read sequence described for field 1.
            if (num == 16)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.CreateCardInDeckEffect))
                {
                    // Construction happens before NoteObject and Merge, so the new object exists
                    // and is registered before any state is copied into it.
                    BravoNor.Engine.Effects.CreateCardInDeckEffect newEffect = new BravoNor.Engine.Effects.CreateCardInDeckEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.CreateCardInDeckEffect createCardInDeckEffect = (BravoNor.Engine.Effects.CreateCardInDeckEffect)obj;
                SubItemToken subItemToken15 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.CreateCardInDeckEffect createCardInDeckEffect2 = BitSmasher.Read(createCardInDeckEffect, reader);
                ProtoReader.EndSubItem(subItemToken15, reader);
                obj = createCardInDeckEffect2;
                continue;
            }
            // Field 17 wraps a CreatedCardEffect. Repeating field 17 reuses the same instance,
            // while any intervening different field forces a new one on the next field 17.
            if (num == 17)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.CreatedCardEffect))
                {
                    BravoNor.Engine.Effects.CreatedCardEffect newEffect = new BravoNor.Engine.Effects.CreatedCardEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.CreatedCardEffect createdCardEffect = (BravoNor.Engine.Effects.CreatedCardEffect)obj;
                SubItemToken subItemToken16 = ProtoReader.StartSubItem(reader);
                // The CreatedCardEffect returned here may be the instance passed in; the code does
                // not depend on which.
                BravoNor.Engine.Effects.CreatedCardEffect createdCardEffect2 = BitSmasher.Read(createdCardEffect, reader);
                ProtoReader.EndSubItem(subItemToken16, reader);
                obj = createdCardEffect2;
                continue;
            }
            // Field 18 wraps a DamageEffect. Trace: fields 99 then 18 on a null obj. Field 99 has
            // no branch, so a base NonBlockingEffect is created and the field skipped. Field 18
            // then finds that base object is not a DamageEffect, builds one, merges the base into
            // it and reads the sub-message.
            if (num == 18)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DamageEffect))
                {
                    BravoNor.Engine.Effects.DamageEffect newEffect = new BravoNor.Engine.Effects.DamageEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                // Null, an existing DamageEffect, or the freshly merged one reaches this cast; no
                // other case is possible here.
                BravoNor.Engine.Effects.DamageEffect damageEffect = (BravoNor.Engine.Effects.DamageEffect)obj;
                SubItemToken subItemToken17 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.DamageEffect damageEffect2 = BitSmasher.Read(damageEffect, reader);
                ProtoReader.EndSubItem(subItemToken17, reader);
                obj = damageEffect2;
                continue;
            }
            // Field 19 wraps a DeathByDeckEffect and follows the field 1 pattern.
            if (num == 19)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DeathByDeckEffect))
                {
                    BravoNor.Engine.Effects.DeathByDeckEffect newEffect = new BravoNor.Engine.Effects.DeathByDeckEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.DeathByDeckEffect deathByDeckEffect = (BravoNor.Engine.Effects.DeathByDeckEffect)obj;
                SubItemToken subItemToken18 = ProtoReader.StartSubItem(reader);
                // Reading goes through the DeathByDeckEffect overload, whose numbering applies
                // only inside this sub-message.
                BravoNor.Engine.Effects.DeathByDeckEffect deathByDeckEffect2 = BitSmasher.Read(deathByDeckEffect, reader);
                ProtoReader.EndSubItem(subItemToken18, reader);
                obj = deathByDeckEffect2;
                continue;
            }
            // Field 20 wraps a DestroyCardEffect. As with every constructing branch, the old
            // object is abandoned after Merge, and only the returned DestroyCardEffect remains
            // reachable through obj.
            if (num == 20)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DestroyCardEffect))
                {
                    BravoNor.Engine.Effects.DestroyCardEffect newEffect = new BravoNor.Engine.Effects.DestroyCardEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.DestroyCardEffect destroyCardEffect = (BravoNor.Engine.Effects.DestroyCardEffect)obj;
                SubItemToken subItemToken19 = ProtoReader.StartSubItem(reader);
                // The nested read for field 20 sits between StartSubItem and EndSubItem with this
                // branch's own token.
                BravoNor.Engine.Effects.DestroyCardEffect destroyCardEffect2 = BitSmasher.Read(destroyCardEffect, reader);
                ProtoReader.EndSubItem(subItemToken19, reader);
                obj = destroyCardEffect2;
                continue;
            }
            // Field 21 wraps a DiscardFromDeckEffect, converted and read exactly as in field 1.
            if (num == 21)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DiscardFromDeckEffect))
                {
                    BravoNor.Engine.Effects.DiscardFromDeckEffect newEffect = new BravoNor.Engine.Effects.DiscardFromDeckEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    // The cast is needed because Merge is typed to return object, while obj is
                    // declared as NonBlockingEffect.
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.DiscardFromDeckEffect discardFromDeckEffect = (BravoNor.Engine.Effects.DiscardFromDeckEffect)obj;
                SubItemToken subItemToken20 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.DiscardFromDeckEffect discardFromDeckEffect2 = BitSmasher.Read(discardFromDeckEffect, reader);
                ProtoReader.EndSubItem(subItemToken20, reader);
                obj = discardFromDeckEffect2;
                continue;
            }
            // Field 22 wraps a DiscardFromPlayEffect. Trace: obj arrives as a
            // DiscardFromDeckEffect and field 22 is read. A DiscardFromPlayEffect is constructed,
            // noted and merged, and then becomes the target of the nested read.
            if (num == 22)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DiscardFromPlayEffect))
                {
                    BravoNor.Engine.Effects.DiscardFromPlayEffect newEffect = new BravoNor.Engine.Effects.DiscardFromPlayEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.DiscardFromPlayEffect discardFromPlayEffect = (BravoNor.Engine.Effects.DiscardFromPlayEffect)obj;
                SubItemToken subItemToken21 = ProtoReader.StartSubItem(reader);
                // Whatever the DiscardFromPlayEffect reader returns is stored in obj below, then
                // the loop fetches the next header.
                BravoNor.Engine.Effects.DiscardFromPlayEffect discardFromPlayEffect2 = BitSmasher.Read(discardFromPlayEffect, reader);
                ProtoReader.EndSubItem(subItemToken21, reader);
                obj = discardFromPlayEffect2;
                continue;
            }
            // Field 23 wraps a DiscardSuperpowerCardEffect; a null obj skips conversion and goes
            // straight to the typed reader.
            if (num == 23)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DiscardSuperpowerCardEffect))
                {
                    BravoNor.Engine.Effects.DiscardSuperpowerCardEffect newEffect = new BravoNor.Engine.Effects.DiscardSuperpowerCardEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.DiscardSuperpowerCardEffect discardSuperpowerCardEffect = (BravoNor.Engine.Effects.DiscardSuperpowerCardEffect)obj;
                SubItemToken subItemToken22 = ProtoReader.StartSubItem(reader);
                // The result of this call, not the local cast above, is what carries forward.
                BravoNor.Engine.Effects.DiscardSuperpowerCardEffect discardSuperpowerCardEffect2 = BitSmasher.Read(discardSuperpowerCardEffect, reader);
                ProtoReader.EndSubItem(subItemToken22, reader);
                obj = discardSuperpowerCardEffect2;
                continue;
            }
            // Field 24 wraps a DrawCardAbilityEffect, using the constructing pattern. Fields 24
            // and 25 name different types, so alternating them in one message creates a new object
            // on each switch.
            if (num == 24)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DrawCardAbilityEffect))
                {
                    BravoNor.Engine.Effects.DrawCardAbilityEffect newEffect = new BravoNor.Engine.Effects.DrawCardAbilityEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.DrawCardAbilityEffect drawCardAbilityEffect = (BravoNor.Engine.Effects.DrawCardAbilityEffect)obj;
                SubItemToken subItemToken23 = ProtoReader.StartSubItem(reader);
                // The DrawCardAbilityEffect overload is picked at compile time from the argument's
                // declared type.
                BravoNor.Engine.Effects.DrawCardAbilityEffect drawCardAbilityEffect2 = BitSmasher.Read(drawCardAbilityEffect, reader);
                ProtoReader.EndSubItem(subItemToken23, reader);
                obj = drawCardAbilityEffect2;
                continue;
            }
            // Field 25 wraps a DrawCardEffect. A DrawCardAbilityEffect from an earlier field 24
            // only counts as already converted if its type derives from DrawCardEffect, because
            // the is test below checks type compatibility.
            if (num == 25)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DrawCardEffect))
                {
                    BravoNor.Engine.Effects.DrawCardEffect newEffect = new BravoNor.Engine.Effects.DrawCardEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.DrawCardEffect drawCardEffect = (BravoNor.Engine.Effects.DrawCardEffect)obj;
                SubItemToken subItemToken24 = ProtoReader.StartSubItem(reader);
                // The DrawCardEffect reader consumes only the bytes inside this sub-message.
                BravoNor.Engine.Effects.DrawCardEffect drawCardEffect2 = BitSmasher.Read(drawCardEffect, reader);
                ProtoReader.EndSubItem(subItemToken24, reader);
                obj = drawCardEffect2;
                continue;
            }
            // Field 26 wraps a DrawCardFromSubsetAbilityEffect, with the same steps as field 1.
            if (num == 26)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect))
                {
                    BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect newEffect = new BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect drawCardFromSubsetAbilityEffect = (BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect)obj;
                SubItemToken subItemToken25 = ProtoReader.StartSubItem(reader);
                // Reading into the prepared or reused instance, or null, happens through the
                // matching overload.
                BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect drawCardFromSubsetAbilityEffect2 = BitSmasher.Read(drawCardFromSubsetAbilityEffect, reader);
                ProtoReader.EndSubItem(subItemToken25, reader);
                obj = drawCardFromSubsetAbilityEffect2;
                continue;
            }
            // Field 27 wraps a DrawCardFromSubsetEffect. Any earlier different effect type is
            // merged into a new DrawCardFromSubsetEffect before its nested fields are read.
            if (num == 27)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DrawCardFromSubsetEffect))
                {
                    BravoNor.Engine.Effects.DrawCardFromSubsetEffect newEffect = new BravoNor.Engine.Effects.DrawCardFromSubsetEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.DrawCardFromSubsetEffect drawCardFromSubsetEffect = (BravoNor.Engine.Effects.DrawCardFromSubsetEffect)obj;
                SubItemToken subItemToken26 = ProtoReader.StartSubItem(reader);
                // The returned DrawCardFromSubsetEffect replaces obj just below.
                BravoNor.Engine.Effects.DrawCardFromSubsetEffect drawCardFromSubsetEffect2 = BitSmasher.Read(drawCardFromSubsetEffect, reader);
                ProtoReader.EndSubItem(subItemToken26, reader);
                obj = drawCardFromSubsetEffect2;
                continue;
            }
            // Field 28 wraps a DrawCardFromSuperpowerPoolEffect, following the field 1 pattern.
            if (num == 28)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect))
                {
                    BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect newEffect = new BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    // The previous obj is the Merge source and the new
                    // DrawCardFromSuperpowerPoolEffect the target; swapping the two would lose the
                    // conversion.
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect drawCardFromSuperpowerPoolEffect = (BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect)obj;
                SubItemToken subItemToken27 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect drawCardFromSuperpowerPoolEffect2 = BitSmasher.Read(drawCardFromSuperpowerPoolEffect, reader);
                ProtoReader.EndSubItem(subItemToken27, reader);
                obj = drawCardFromSuperpowerPoolEffect2;
                continue;
            }
            // Field 29 wraps an EndMulliganEffect. Trace: an empty sub-message for field 29 still
            // converts obj to this type, because conversion happens before the sub-message is
            // opened.
            if (num == 29)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.EndMulliganEffect))
                {
                    BravoNor.Engine.Effects.EndMulliganEffect newEffect = new BravoNor.Engine.Effects.EndMulliganEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.EndMulliganEffect endMulliganEffect = (BravoNor.Engine.Effects.EndMulliganEffect)obj;
                SubItemToken subItemToken28 = ProtoReader.StartSubItem(reader);
                // Even when the nested message has no fields, this call is still made and its
                // result still replaces obj.
                BravoNor.Engine.Effects.EndMulliganEffect endMulliganEffect2 = BitSmasher.Read(endMulliganEffect, reader);
                ProtoReader.EndSubItem(subItemToken28, reader);
                obj = endMulliganEffect2;
                continue;
            }
            // Field 30 wraps an ExtraAttackEffect, handled like field 1.
            if (num == 30)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.ExtraAttackEffect))
                {
                    BravoNor.Engine.Effects.ExtraAttackEffect newEffect = new BravoNor.Engine.Effects.ExtraAttackEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.ExtraAttackEffect extraAttackEffect = (BravoNor.Engine.Effects.ExtraAttackEffect)obj;
                SubItemToken subItemToken29 = ProtoReader.StartSubItem(reader);
                // The ExtraAttackEffect overload does the nested reading while the length limit is
                // in force.
                BravoNor.Engine.Effects.ExtraAttackEffect extraAttackEffect2 = BitSmasher.Read(extraAttackEffect, reader);
                ProtoReader.EndSubItem(subItemToken29, reader);
                obj = extraAttackEffect2;
                continue;
            }
            // Field 31 wraps a GrantAbilityEffect. Field 55 names RemoveGrantAbilityEffect, a
            // different type, so a message carrying both ends with whichever of the two came last.
            if (num == 31)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.GrantAbilityEffect))
                {
                    BravoNor.Engine.Effects.GrantAbilityEffect newEffect = new BravoNor.Engine.Effects.GrantAbilityEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.GrantAbilityEffect grantAbilityEffect = (BravoNor.Engine.Effects.GrantAbilityEffect)obj;
                SubItemToken subItemToken30 = ProtoReader.StartSubItem(reader);
                // The GrantAbilityEffect reader's return value becomes obj below.
                BravoNor.Engine.Effects.GrantAbilityEffect grantAbilityEffect2 = BitSmasher.Read(grantAbilityEffect, reader);
                ProtoReader.EndSubItem(subItemToken30, reader);
                obj = grantAbilityEffect2;
                continue;
            }
            // Field 32 wraps a GainSunEffect, converted and read with the field 1 steps.
            if (num == 32)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.GainSunEffect))
                {
                    BravoNor.Engine.Effects.GainSunEffect newEffect = new BravoNor.Engine.Effects.GainSunEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.GainSunEffect gainSunEffect = (BravoNor.Engine.Effects.GainSunEffect)obj;
                SubItemToken subItemToken31 = ProtoReader.StartSubItem(reader);
                // The GainSunEffect overload reads inside the bounds set by StartSubItem above.
                BravoNor.Engine.Effects.GainSunEffect gainSunEffect2 = BitSmasher.Read(gainSunEffect, reader);
                ProtoReader.EndSubItem(subItemToken31, reader);
                obj = gainSunEffect2;
                continue;
            }
            // Field 33 wraps a HealEffect. A duplicate field 33 sends the existing HealEffect
            // through its reader a second time instead of building a new one.
            if (num == 33)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.HealEffect))
                {
                    BravoNor.Engine.Effects.HealEffect newEffect = new BravoNor.Engine.Effects.HealEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.HealEffect healEffect = (BravoNor.Engine.Effects.HealEffect)obj;
                SubItemToken subItemToken32 = ProtoReader.StartSubItem(reader);
                // The result of the HealEffect reader is kept as obj.
                BravoNor.Engine.Effects.HealEffect healEffect2 = BitSmasher.Read(healEffect, reader);
                ProtoReader.EndSubItem(subItemToken32, reader);
                obj = healEffect2;
                continue;
            }
            // Field 34 wraps a KeepSuperblockCardEffect and follows the field 1 pattern.
            if (num == 34)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.KeepSuperblockCardEffect))
                {
                    BravoNor.Engine.Effects.KeepSuperblockCardEffect newEffect = new BravoNor.Engine.Effects.KeepSuperblockCardEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.KeepSuperblockCardEffect keepSuperblockCardEffect = (BravoNor.Engine.Effects.KeepSuperblockCardEffect)obj;
                SubItemToken subItemToken33 = ProtoReader.StartSubItem(reader);
                // Nested fields are read by the KeepSuperblockCardEffect overload between the
                // paired sub-item calls.
                BravoNor.Engine.Effects.KeepSuperblockCardEffect keepSuperblockCardEffect2 = BitSmasher.Read(keepSuperblockCardEffect, reader);
                ProtoReader.EndSubItem(subItemToken33, reader);
                obj = keepSuperblockCardEffect2;
                continue;
            }
            // Field 35 wraps a LaneCombatEndEffect. Fields 35, 36 and 37 name three separate
            // types, so any two of them in sequence trigger a Merge into the later one.
            if (num == 35)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.LaneCombatEndEffect))
                {
                    BravoNor.Engine.Effects.LaneCombatEndEffect newEffect = new BravoNor.Engine.Effects.LaneCombatEndEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.LaneCombatEndEffect laneCombatEndEffect = (BravoNor.Engine.Effects.LaneCombatEndEffect)obj;
                SubItemToken subItemToken34 = ProtoReader.StartSubItem(reader);
                // The LaneCombatEndEffect reader receives null, the existing instance or the
                // freshly merged one.
                BravoNor.Engine.Effects.LaneCombatEndEffect laneCombatEndEffect2 = BitSmasher.Read(laneCombatEndEffect, reader);
                ProtoReader.EndSubItem(subItemToken34, reader);
                obj = laneCombatEndEffect2;
                continue;
            }
            // Field 36 wraps a LaneCombatPreStartEffect, handled with the construct and merge
            // steps when obj is some other non-null effect.
            if (num == 36)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.LaneCombatPreStartEffect))
                {
                    BravoNor.Engine.Effects.LaneCombatPreStartEffect newEffect = new BravoNor.Engine.Effects.LaneCombatPreStartEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.LaneCombatPreStartEffect laneCombatPreStartEffect = (BravoNor.Engine.Effects.LaneCombatPreStartEffect)obj;
                SubItemToken subItemToken35 = ProtoReader.StartSubItem(reader);
                // The nested read for field 36 uses the LaneCombatPreStartEffect overload.
                BravoNor.Engine.Effects.LaneCombatPreStartEffect laneCombatPreStartEffect2 = BitSmasher.Read(laneCombatPreStartEffect, reader);
                ProtoReader.EndSubItem(subItemToken35, reader);
                obj = laneCombatPreStartEffect2;
                continue;
            }
            // Field 37 wraps a LaneCombatStartEffect. Trace: fields 36 then 37 produce a
            // LaneCombatPreStartEffect first. Field 37 then merges it into a new
            // LaneCombatStartEffect and reads the second sub-message into that.
            if (num == 37)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.LaneCombatStartEffect))
                {
                    BravoNor.Engine.Effects.LaneCombatStartEffect newEffect = new BravoNor.Engine.Effects.LaneCombatStartEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.LaneCombatStartEffect laneCombatStartEffect = (BravoNor.Engine.Effects.LaneCombatStartEffect)obj;
                SubItemToken subItemToken36 = ProtoReader.StartSubItem(reader);
                // The LaneCombatStartEffect returned here is what later fields or the final return
                // see.
                BravoNor.Engine.Effects.LaneCombatStartEffect laneCombatStartEffect2 = BitSmasher.Read(laneCombatStartEffect, reader);
                ProtoReader.EndSubItem(subItemToken36, reader);
                obj = laneCombatStartEffect2;
                continue;
            }
            // Field 38 wraps a MarkInitialDrawEffect, using the same sequence as field 1.
            if (num == 38)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.MarkInitialDrawEffect))
                {
                    BravoNor.Engine.Effects.MarkInitialDrawEffect newEffect = new BravoNor.Engine.Effects.MarkInitialDrawEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.MarkInitialDrawEffect markInitialDrawEffect = (BravoNor.Engine.Effects.MarkInitialDrawEffect)obj;
                SubItemToken subItemToken37 = ProtoReader.StartSubItem(reader);
                // The nested message for field 38 is consumed entirely by this overload before
                // EndSubItem.
                BravoNor.Engine.Effects.MarkInitialDrawEffect markInitialDrawEffect2 = BitSmasher.Read(markInitialDrawEffect, reader);
                ProtoReader.EndSubItem(subItemToken37, reader);
                obj = markInitialDrawEffect2;
                continue;
            }
            // Field 39 wraps a ModifySunCostEffect; field 56 names RemoveModifySunCostEffect,
            // which is converted to and from this type through Merge like any unrelated pair.
            if (num == 39)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.ModifySunCostEffect))
                {
                    BravoNor.Engine.Effects.ModifySunCostEffect newEffect = new BravoNor.Engine.Effects.ModifySunCostEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.ModifySunCostEffect modifySunCostEffect = (BravoNor.Engine.Effects.ModifySunCostEffect)obj;
                SubItemToken subItemToken38 = ProtoReader.StartSubItem(reader);
                // The ModifySunCostEffect overload's result replaces obj.
                BravoNor.Engine.Effects.ModifySunCostEffect modifySunCostEffect2 = BitSmasher.Read(modifySunCostEffect, reader);
                ProtoReader.EndSubItem(subItemToken38, reader);
                obj = modifySunCostEffect2;
                continue;
            }
            // Field 40 wraps a MoveCardToLanesEffect, handled with the field 1 steps.
            if (num == 40)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.MoveCardToLanesEffect))
                {
                    BravoNor.Engine.Effects.MoveCardToLanesEffect newEffect = new BravoNor.Engine.Effects.MoveCardToLanesEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.MoveCardToLanesEffect moveCardToLanesEffect = (BravoNor.Engine.Effects.MoveCardToLanesEffect)obj;
                SubItemToken subItemToken39 = ProtoReader.StartSubItem(reader);
                // The read stays within the field 40 sub-message because of the StartSubItem
                // limit.
                BravoNor.Engine.Effects.MoveCardToLanesEffect moveCardToLanesEffect2 = BitSmasher.Read(moveCardToLanesEffect, reader);
                ProtoReader.EndSubItem(subItemToken39, reader);
                obj = moveCardToLanesEffect2;
                continue;
            }
            // Field 41 wraps a MoveToDiscardPileEffect. A non-null obj of another type is merged
            // into a new instance first.
            if (num == 41)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.MoveToDiscardPileEffect))
                {
                    BravoNor.Engine.Effects.MoveToDiscardPileEffect newEffect = new BravoNor.Engine.Effects.MoveToDiscardPileEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.MoveToDiscardPileEffect moveToDiscardPileEffect = (BravoNor.Engine.Effects.MoveToDiscardPileEffect)obj;
                SubItemToken subItemToken40 = ProtoReader.StartSubItem(reader);
                // Whatever comes back from the MoveToDiscardPileEffect reader becomes obj.
                BravoNor.Engine.Effects.MoveToDiscardPileEffect moveToDiscardPileEffect2 = BitSmasher.Read(moveToDiscardPileEffect, reader);
                ProtoReader.EndSubItem(subItemToken40, reader);
                obj = moveToDiscardPileEffect2;
                continue;
            }
            // Field 42 wraps a MulliganEffect. Fields 42, 43 and 44 are separate types, so this
            // branch only reuses obj when it is a MulliganEffect or derives from it.
            if (num == 42)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.MulliganEffect))
                {
                    BravoNor.Engine.Effects.MulliganEffect newEffect = new BravoNor.Engine.Effects.MulliganEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.MulliganEffect mulliganEffect = (BravoNor.Engine.Effects.MulliganEffect)obj;
                SubItemToken subItemToken41 = ProtoReader.StartSubItem(reader);
                // The MulliganEffect overload reads the nested fields.
                BravoNor.Engine.Effects.MulliganEffect mulliganEffect2 = BitSmasher.Read(mulliganEffect, reader);
                ProtoReader.EndSubItem(subItemToken41, reader);
                obj = mulliganEffect2;
                continue;
            }
            // Field 43 wraps a MulliganPhaseEndEffect and follows the field 1 pattern.
            if (num == 43)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.MulliganPhaseEndEffect))
                {
                    BravoNor.Engine.Effects.MulliganPhaseEndEffect newEffect = new BravoNor.Engine.Effects.MulliganPhaseEndEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.MulliganPhaseEndEffect mulliganPhaseEndEffect = (BravoNor.Engine.Effects.MulliganPhaseEndEffect)obj;
                SubItemToken subItemToken42 = ProtoReader.StartSubItem(reader);
                // The nested read happens inside this branch's own token pair.
                BravoNor.Engine.Effects.MulliganPhaseEndEffect mulliganPhaseEndEffect2 = BitSmasher.Read(mulliganPhaseEndEffect, reader);
                ProtoReader.EndSubItem(subItemToken42, reader);
                obj = mulliganPhaseEndEffect2;
                continue;
            }
            // Field 44 wraps a MulliganPhaseStartEffect, constructing and merging when obj is some
            // other non-null effect.
            if (num == 44)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.MulliganPhaseStartEffect))
                {
                    BravoNor.Engine.Effects.MulliganPhaseStartEffect newEffect = new BravoNor.Engine.Effects.MulliganPhaseStartEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.MulliganPhaseStartEffect mulliganPhaseStartEffect = (BravoNor.Engine.Effects.MulliganPhaseStartEffect)obj;
                SubItemToken subItemToken43 = ProtoReader.StartSubItem(reader);
                // The MulliganPhaseStartEffect reader's result is stored in obj below.
                BravoNor.Engine.Effects.MulliganPhaseStartEffect mulliganPhaseStartEffect2 = BitSmasher.Read(mulliganPhaseStartEffect, reader);
                ProtoReader.EndSubItem(subItemToken43, reader);
                obj = mulliganPhaseStartEffect2;
                continue;
            }
            // Field 45 wraps a PhaseEffect<PlantMainPhaseStartRecord> and follows the generic
            // pattern of field 9. It never constructs the type, and it calls
            // ThrowCannotCreateInstance when a different non-null effect is already in obj.
            if (num == 45)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlantMainPhaseStartRecord>))
                {
                    // Trace: obj already read as a PlayCardEffect from field 46 earlier in the
                    // message, then field 45 arrives. The test is true, and this call throws
                    // instead of converting.
                    TypeModel.ThrowCannotCreateInstance(typeof(BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlantMainPhaseStartRecord>));
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, null);
                }
                // Only null or an existing PhaseEffect<PlantMainPhaseStartRecord> gets past the
                // conversion block to this cast.
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlantMainPhaseStartRecord> phaseEffect5 = (BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlantMainPhaseStartRecord>)obj;
                SubItemToken subItemToken44 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlantMainPhaseStartRecord> phaseEffect6 = BitSmasher.Read(phaseEffect5, reader);
                ProtoReader.EndSubItem(subItemToken44, reader);
                obj = phaseEffect6;
                continue;
            }
            // Field 46 wraps a PlayCardEffect, using the constructing pattern of field 1 again.
            if (num == 46)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.PlayCardEffect))
                {
                    BravoNor.Engine.Effects.PlayCardEffect newEffect = new BravoNor.Engine.Effects.PlayCardEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.PlayCardEffect playCardEffect = (BravoNor.Engine.Effects.PlayCardEffect)obj;
                SubItemToken subItemToken45 = ProtoReader.StartSubItem(reader);
                // The PlayCardEffect overload reads the nested message; its result replaces obj.
                BravoNor.Engine.Effects.PlayCardEffect playCardEffect2 = BitSmasher.Read(playCardEffect, reader);
                ProtoReader.EndSubItem(subItemToken45, reader);
                obj = playCardEffect2;
                continue;
            }
            // Field 47 wraps a PhaseEffect<PlayerPhaseEndRecord>, another generic branch. Reaching
            // it with a different non-null effect in obj calls ThrowCannotCreateInstance instead
            // of building the type.
            if (num == 47)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlayerPhaseEndRecord>))
                {
                    // Same call as in the other generic branches, naming
                    // PhaseEffect<PlayerPhaseEndRecord> as the type that is not created.
                    TypeModel.ThrowCannotCreateInstance(typeof(BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlayerPhaseEndRecord>));
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, null);
                }
                // A null obj reaches the generic reader as null; an existing instance of this type
                // is passed on unchanged.
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlayerPhaseEndRecord> phaseEffect7 = (BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlayerPhaseEndRecord>)obj;
                SubItemToken subItemToken46 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlayerPhaseEndRecord> phaseEffect8 = BitSmasher.Read(phaseEffect7, reader);
                ProtoReader.EndSubItem(subItemToken46, reader);
                obj = phaseEffect8;
                continue;
            }
            // Field 48 wraps a GenericMessageEffect, handled like field 1.
            if (num == 48)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.GenericMessageEffect))
                {
                    BravoNor.Engine.Effects.GenericMessageEffect newEffect = new BravoNor.Engine.Effects.GenericMessageEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.GenericMessageEffect genericMessageEffect = (BravoNor.Engine.Effects.GenericMessageEffect)obj;
                SubItemToken subItemToken47 = ProtoReader.StartSubItem(reader);
                // The GenericMessageEffect overload reads inside the sub-message bounds.
                BravoNor.Engine.Effects.GenericMessageEffect genericMessageEffect2 = BitSmasher.Read(genericMessageEffect, reader);
                ProtoReader.EndSubItem(subItemToken47, reader);
                obj = genericMessageEffect2;
                continue;
            }
            // Field 49 wraps a SuperblockPhaseEndEffect. Fields 49 and 50 name different types, so
            // one following the other triggers a Merge.
            if (num == 49)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.SuperblockPhaseEndEffect))
                {
                    BravoNor.Engine.Effects.SuperblockPhaseEndEffect newEffect = new BravoNor.Engine.Effects.SuperblockPhaseEndEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.SuperblockPhaseEndEffect superblockPhaseEndEffect = (BravoNor.Engine.Effects.SuperblockPhaseEndEffect)obj;
                SubItemToken subItemToken48 = ProtoReader.StartSubItem(reader);
                // The SuperblockPhaseEndEffect reader's return value becomes obj.
                BravoNor.Engine.Effects.SuperblockPhaseEndEffect superblockPhaseEndEffect2 = BitSmasher.Read(superblockPhaseEndEffect, reader);
                ProtoReader.EndSubItem(subItemToken48, reader);
                obj = superblockPhaseEndEffect2;
                continue;
            }
            // Field 50 wraps a SuperblockPhaseStartEffect, following the field 1 pattern.
            if (num == 50)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.SuperblockPhaseStartEffect))
                {
                    BravoNor.Engine.Effects.SuperblockPhaseStartEffect newEffect = new BravoNor.Engine.Effects.SuperblockPhaseStartEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.SuperblockPhaseStartEffect superblockPhaseStartEffect = (BravoNor.Engine.Effects.SuperblockPhaseStartEffect)obj;
                SubItemToken subItemToken49 = ProtoReader.StartSubItem(reader);
                // Nested data for field 50 is read by this overload before EndSubItem restores the
                // outer limit.
                BravoNor.Engine.Effects.SuperblockPhaseStartEffect superblockPhaseStartEffect2 = BitSmasher.Read(superblockPhaseStartEffect, reader);
                ProtoReader.EndSubItem(subItemToken49, reader);
                obj = superblockPhaseStartEffect2;
                continue;
            }
            // Field 51 wraps a TriggeredAbilityEndEffect; field 72 names
            // TriggeredAbilityStartEffect, a separate type handled by its own branch.
            if (num == 51)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.TriggeredAbilityEndEffect))
                {
                    BravoNor.Engine.Effects.TriggeredAbilityEndEffect newEffect = new BravoNor.Engine.Effects.TriggeredAbilityEndEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.TriggeredAbilityEndEffect triggeredAbilityEndEffect = (BravoNor.Engine.Effects.TriggeredAbilityEndEffect)obj;
                SubItemToken subItemToken50 = ProtoReader.StartSubItem(reader);
                // The TriggeredAbilityEndEffect overload reads the nested fields, and its result
                // replaces obj.
                BravoNor.Engine.Effects.TriggeredAbilityEndEffect triggeredAbilityEndEffect2 = BitSmasher.Read(triggeredAbilityEndEffect, reader);
                ProtoReader.EndSubItem(subItemToken50, reader);
                obj = triggeredAbilityEndEffect2;
                continue;
            }
            // Field 52 wraps a PhaseEffect<ZombieMainPhaseStartRecord>, a generic branch that
            // creates no instance and calls ThrowCannotCreateInstance when a different non-null
            // effect is already in obj.
            if (num == 52)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieMainPhaseStartRecord>))
                {
                    // The call takes the place of the construct, note and merge steps used by the
                    // non-generic branches.
                    TypeModel.ThrowCannotCreateInstance(typeof(BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieMainPhaseStartRecord>));
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, null);
                }
                // Reached with null or an existing PhaseEffect<ZombieMainPhaseStartRecord>.
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieMainPhaseStartRecord> phaseEffect9 = (BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieMainPhaseStartRecord>)obj;
                SubItemToken subItemToken51 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieMainPhaseStartRecord> phaseEffect10 = BitSmasher.Read(phaseEffect9, reader);
                ProtoReader.EndSubItem(subItemToken51, reader);
                obj = phaseEffect10;
                continue;
            }
            // Field 53 wraps a PlaySuperblockCardEffect, converted and read as in field 1.
            if (num == 53)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.PlaySuperblockCardEffect))
                {
                    BravoNor.Engine.Effects.PlaySuperblockCardEffect newEffect = new BravoNor.Engine.Effects.PlaySuperblockCardEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.PlaySuperblockCardEffect playSuperblockCardEffect = (BravoNor.Engine.Effects.PlaySuperblockCardEffect)obj;
                SubItemToken subItemToken52 = ProtoReader.StartSubItem(reader);
                // The PlaySuperblockCardEffect overload's result is kept as obj.
                BravoNor.Engine.Effects.PlaySuperblockCardEffect playSuperblockCardEffect2 = BitSmasher.Read(playSuperblockCardEffect, reader);
                ProtoReader.EndSubItem(subItemToken52, reader);
                obj = playSuperblockCardEffect2;
                continue;
            }
            // Field 54 wraps a RedirectAbilityStartEffect, following the field 1 pattern.
            if (num == 54)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.RedirectAbilityStartEffect))
                {
                    BravoNor.Engine.Effects.RedirectAbilityStartEffect newEffect = new BravoNor.Engine.Effects.RedirectAbilityStartEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.RedirectAbilityStartEffect redirectAbilityStartEffect = (BravoNor.Engine.Effects.RedirectAbilityStartEffect)obj;
                SubItemToken subItemToken53 = ProtoReader.StartSubItem(reader);
                // The nested read for field 54 runs inside this branch's token pair.
                BravoNor.Engine.Effects.RedirectAbilityStartEffect redirectAbilityStartEffect2 = BitSmasher.Read(redirectAbilityStartEffect, reader);
                ProtoReader.EndSubItem(subItemToken53, reader);
                obj = redirectAbilityStartEffect2;
                continue;
            }
            // Field 55 wraps a RemoveGrantAbilityEffect. Trace: fields 31 then 55 build a
            // GrantAbilityEffect first; field 55 merges it into a new RemoveGrantAbilityEffect,
            // unless the GrantAbilityEffect already derives from that type.
            if (num == 55)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.RemoveGrantAbilityEffect))
                {
                    BravoNor.Engine.Effects.RemoveGrantAbilityEffect newEffect = new BravoNor.Engine.Effects.RemoveGrantAbilityEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.RemoveGrantAbilityEffect removeGrantAbilityEffect = (BravoNor.Engine.Effects.RemoveGrantAbilityEffect)obj;
                SubItemToken subItemToken54 = ProtoReader.StartSubItem(reader);
                // The RemoveGrantAbilityEffect reader's return value becomes obj.
                BravoNor.Engine.Effects.RemoveGrantAbilityEffect removeGrantAbilityEffect2 = BitSmasher.Read(removeGrantAbilityEffect, reader);
                ProtoReader.EndSubItem(subItemToken54, reader);
                obj = removeGrantAbilityEffect2;
                continue;
            }
            // Field 56 wraps a RemoveModifySunCostEffect, handled with the field 1 steps.
            if (num == 56)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.RemoveModifySunCostEffect))
                {
                    BravoNor.Engine.Effects.RemoveModifySunCostEffect newEffect = new BravoNor.Engine.Effects.RemoveModifySunCostEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.RemoveModifySunCostEffect removeModifySunCostEffect = (BravoNor.Engine.Effects.RemoveModifySunCostEffect)obj;
                SubItemToken subItemToken55 = ProtoReader.StartSubItem(reader);
                // The RemoveModifySunCostEffect overload reads within the bounds set by
                // StartSubItem.
                BravoNor.Engine.Effects.RemoveModifySunCostEffect removeModifySunCostEffect2 = BitSmasher.Read(removeModifySunCostEffect, reader);
                ProtoReader.EndSubItem(subItemToken55, reader);
                obj = removeModifySunCostEffect2;
                continue;
            }
            // Field 57 wraps a ResetLaneCombatHistoryEffect; an existing instance of this type is
            // reused, and anything else non-null is merged into a new one.
            if (num == 57)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect))
                {
                    BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect newEffect = new BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect resetLaneCombatHistoryEffect = (BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect)obj;
                SubItemToken subItemToken56 = ProtoReader.StartSubItem(reader);
                // The result of this nested read replaces obj.
                BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect resetLaneCombatHistoryEffect2 = BitSmasher.Read(resetLaneCombatHistoryEffect, reader);
                ProtoReader.EndSubItem(subItemToken56, reader);
                obj = resetLaneCombatHistoryEffect2;
                continue;
            }
            // Field 58 wraps a ReturnToHandFromPlayEffect, following the field 1 pattern.
            if (num == 58)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.ReturnToHandFromPlayEffect))
                {
                    BravoNor.Engine.Effects.ReturnToHandFromPlayEffect newEffect = new BravoNor.Engine.Effects.ReturnToHandFromPlayEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.ReturnToHandFromPlayEffect returnToHandFromPlayEffect = (BravoNor.Engine.Effects.ReturnToHandFromPlayEffect)obj;
                SubItemToken subItemToken57 = ProtoReader.StartSubItem(reader);
                // The ReturnToHandFromPlayEffect overload reads the sub-message.
                BravoNor.Engine.Effects.ReturnToHandFromPlayEffect returnToHandFromPlayEffect2 = BitSmasher.Read(returnToHandFromPlayEffect, reader);
                ProtoReader.EndSubItem(subItemToken57, reader);
                obj = returnToHandFromPlayEffect2;
                continue;
            }
            // Field 59 wraps a ShuffleGravestonesEffect; field 66 names ShuffleCardPoolEffect, a
            // different type with its own branch.
            if (num == 59)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.ShuffleGravestonesEffect))
                {
                    BravoNor.Engine.Effects.ShuffleGravestonesEffect newEffect = new BravoNor.Engine.Effects.ShuffleGravestonesEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.ShuffleGravestonesEffect shuffleGravestonesEffect = (BravoNor.Engine.Effects.ShuffleGravestonesEffect)obj;
                SubItemToken subItemToken58 = ProtoReader.StartSubItem(reader);
                // The ShuffleGravestonesEffect reader's return value is stored in obj below.
                BravoNor.Engine.Effects.ShuffleGravestonesEffect shuffleGravestonesEffect2 = BitSmasher.Read(shuffleGravestonesEffect, reader);
                ProtoReader.EndSubItem(subItemToken58, reader);
                obj = shuffleGravestonesEffect2;
                continue;
            }
            // Field 60 wraps a RemoveBuffEffect. After a field 3 BuffEffect, this branch converts
            // unless that object's type derives from RemoveBuffEffect.
            if (num == 60)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.RemoveBuffEffect))
                {
                    BravoNor.Engine.Effects.RemoveBuffEffect newEffect = new BravoNor.Engine.Effects.RemoveBuffEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.RemoveBuffEffect removeBuffEffect = (BravoNor.Engine.Effects.RemoveBuffEffect)obj;
                SubItemToken subItemToken59 = ProtoReader.StartSubItem(reader);
                // The RemoveBuffEffect overload reads the nested fields.
                BravoNor.Engine.Effects.RemoveBuffEffect removeBuffEffect2 = BitSmasher.Read(removeBuffEffect, reader);
                ProtoReader.EndSubItem(subItemToken59, reader);
                obj = removeBuffEffect2;
                continue;
            }
            // Field 61 wraps a ReturnCardToPlayersDeckEffect, handled like field 1.
            if (num == 61)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect))
                {
                    BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect newEffect = new BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect returnCardToPlayersDeckEffect = (BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect)obj;
                SubItemToken subItemToken60 = ProtoReader.StartSubItem(reader);
                // The nested read for field 61 stays inside the length limit opened above.
                BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect returnCardToPlayersDeckEffect2 = BitSmasher.Read(returnCardToPlayersDeckEffect, reader);
                ProtoReader.EndSubItem(subItemToken60, reader);
                obj = returnCardToPlayersDeckEffect2;
                continue;
            }
            // Field 62 wraps a RevealEffect. Field 63 is the generic
            // PhaseEffect<RevealPhaseEndRecord> and field 64 is RevealPhaseStartEffect, so these
            // three numbers lead to three separate types.
            if (num == 62)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.RevealEffect))
                {
                    BravoNor.Engine.Effects.RevealEffect newEffect = new BravoNor.Engine.Effects.RevealEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.RevealEffect revealEffect = (BravoNor.Engine.Effects.RevealEffect)obj;
                SubItemToken subItemToken61 = ProtoReader.StartSubItem(reader);
                // The RevealEffect reader's result replaces obj.
                BravoNor.Engine.Effects.RevealEffect revealEffect2 = BitSmasher.Read(revealEffect, reader);
                ProtoReader.EndSubItem(subItemToken61, reader);
                obj = revealEffect2;
                continue;
            }
            // Field 63 wraps a PhaseEffect<RevealPhaseEndRecord>, a generic branch. A different
            // non-null effect in obj leads to ThrowCannotCreateInstance rather than construction.
            if (num == 63)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.RevealPhaseEndRecord>))
                {
                    // Trace: fields 62 then 63 produce a RevealEffect first. On field 63 the type
                    // test succeeds and this call throws, unless RevealEffect is itself compatible
                    // with the generic type.
                    TypeModel.ThrowCannotCreateInstance(typeof(BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.RevealPhaseEndRecord>));
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, null);
                }
                // Null or an existing PhaseEffect<RevealPhaseEndRecord> reaches this cast.
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.RevealPhaseEndRecord> phaseEffect11 = (BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.RevealPhaseEndRecord>)obj;
                SubItemToken subItemToken62 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.RevealPhaseEndRecord> phaseEffect12 = BitSmasher.Read(phaseEffect11, reader);
                ProtoReader.EndSubItem(subItemToken62, reader);
                obj = phaseEffect12;
                continue;
            }
            // Field 64 wraps a RevealPhaseStartEffect, using the constructing pattern of field 1.
            if (num == 64)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.RevealPhaseStartEffect))
                {
                    BravoNor.Engine.Effects.RevealPhaseStartEffect newEffect = new BravoNor.Engine.Effects.RevealPhaseStartEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.RevealPhaseStartEffect revealPhaseStartEffect = (BravoNor.Engine.Effects.RevealPhaseStartEffect)obj;
                SubItemToken subItemToken63 = ProtoReader.StartSubItem(reader);
                // The RevealPhaseStartEffect overload reads the sub-message, and its result
                // becomes obj.
                BravoNor.Engine.Effects.RevealPhaseStartEffect revealPhaseStartEffect2 = BitSmasher.Read(revealPhaseStartEffect, reader);
                ProtoReader.EndSubItem(subItemToken63, reader);
                obj = revealPhaseStartEffect2;
                continue;
            }
            // Field 65 wraps a SelectTargetEffect, following the field 1 pattern.
            if (num == 65)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.SelectTargetEffect))
                {
                    BravoNor.Engine.Effects.SelectTargetEffect newEffect = new BravoNor.Engine.Effects.SelectTargetEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.SelectTargetEffect selectTargetEffect = (BravoNor.Engine.Effects.SelectTargetEffect)obj;
                SubItemToken subItemToken64 = ProtoReader.StartSubItem(reader);
                // The nested read for field 65 runs between this branch's paired sub-item calls.
                BravoNor.Engine.Effects.SelectTargetEffect selectTargetEffect2 = BitSmasher.Read(selectTargetEffect, reader);
                ProtoReader.EndSubItem(subItemToken64, reader);
                obj = selectTargetEffect2;
                continue;
            }
            // Field 66 wraps a ShuffleCardPoolEffect; a different non-null object is merged into a
            // new one first.
            if (num == 66)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.ShuffleCardPoolEffect))
                {
                    BravoNor.Engine.Effects.ShuffleCardPoolEffect newEffect = new BravoNor.Engine.Effects.ShuffleCardPoolEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.ShuffleCardPoolEffect shuffleCardPoolEffect = (BravoNor.Engine.Effects.ShuffleCardPoolEffect)obj;
                SubItemToken subItemToken65 = ProtoReader.StartSubItem(reader);
                // The ShuffleCardPoolEffect reader's return value replaces obj.
                BravoNor.Engine.Effects.ShuffleCardPoolEffect shuffleCardPoolEffect2 = BitSmasher.Read(shuffleCardPoolEffect, reader);
                ProtoReader.EndSubItem(subItemToken65, reader);
                obj = shuffleCardPoolEffect2;
                continue;
            }
            // Field 67 wraps a SlowEffect. Field 77 names UnslowEffect, a separate type, so the
            // later of the two decides the returned type.
            if (num == 67)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.SlowEffect))
                {
                    BravoNor.Engine.Effects.SlowEffect newEffect = new BravoNor.Engine.Effects.SlowEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.SlowEffect slowEffect = (BravoNor.Engine.Effects.SlowEffect)obj;
                SubItemToken subItemToken66 = ProtoReader.StartSubItem(reader);
                // The SlowEffect overload reads the nested fields.
                BravoNor.Engine.Effects.SlowEffect slowEffect2 = BitSmasher.Read(slowEffect, reader);
                ProtoReader.EndSubItem(subItemToken66, reader);
                obj = slowEffect2;
                continue;
            }
            // Field 68 wraps a StartGameEffect, handled with the field 1 steps.
            if (num == 68)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.StartGameEffect))
                {
                    BravoNor.Engine.Effects.StartGameEffect newEffect = new BravoNor.Engine.Effects.StartGameEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.StartGameEffect startGameEffect = (BravoNor.Engine.Effects.StartGameEffect)obj;
                SubItemToken subItemToken67 = ProtoReader.StartSubItem(reader);
                // The StartGameEffect reader's result is kept as obj.
                BravoNor.Engine.Effects.StartGameEffect startGameEffect2 = BitSmasher.Read(startGameEffect, reader);
                ProtoReader.EndSubItem(subItemToken67, reader);
                obj = startGameEffect2;
                continue;
            }
            // Field 69 wraps a PhaseEffect<ZombieSurprisePhaseStartRecord>, the last generic
            // branch. Like the others, it creates nothing itself and calls
            // ThrowCannotCreateInstance when a different non-null effect is present.
            if (num == 69)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieSurprisePhaseStartRecord>))
                {
                    // Same call as in the other generic branches, here for the
                    // ZombieSurprisePhaseStartRecord form.
                    TypeModel.ThrowCannotCreateInstance(typeof(BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieSurprisePhaseStartRecord>));
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, null);
                }
                // A null obj goes to the generic reader as null; an existing instance of this type
                // is reused.
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieSurprisePhaseStartRecord> phaseEffect13 = (BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieSurprisePhaseStartRecord>)obj;
                SubItemToken subItemToken68 = ProtoReader.StartSubItem(reader);
                BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieSurprisePhaseStartRecord> phaseEffect14 = BitSmasher.Read(phaseEffect13, reader);
                ProtoReader.EndSubItem(subItemToken68, reader);
                obj = phaseEffect14;
                continue;
            }
            // Field 70 wraps a TransformedCardEffect, following the field 1 pattern.
            if (num == 70)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.TransformedCardEffect))
                {
                    BravoNor.Engine.Effects.TransformedCardEffect newEffect = new BravoNor.Engine.Effects.TransformedCardEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.TransformedCardEffect transformedCardEffect = (BravoNor.Engine.Effects.TransformedCardEffect)obj;
                SubItemToken subItemToken69 = ProtoReader.StartSubItem(reader);
                // The TransformedCardEffect overload reads within the sub-message bounds.
                BravoNor.Engine.Effects.TransformedCardEffect transformedCardEffect2 = BitSmasher.Read(transformedCardEffect, reader);
                ProtoReader.EndSubItem(subItemToken69, reader);
                obj = transformedCardEffect2;
                continue;
            }
            // Field 71 wraps a TransformIntoCardFromSubsetEffect. A different non-null object is
            // merged into a new one before reading.
            if (num == 71)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect))
                {
                    BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect newEffect = new BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect transformIntoCardFromSubsetEffect = (BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect)obj;
                SubItemToken subItemToken70 = ProtoReader.StartSubItem(reader);
                // The result of this nested read replaces obj.
                BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect transformIntoCardFromSubsetEffect2 = BitSmasher.Read(transformIntoCardFromSubsetEffect, reader);
                ProtoReader.EndSubItem(subItemToken70, reader);
                obj = transformIntoCardFromSubsetEffect2;
                continue;
            }
            // Field 72 wraps a TriggeredAbilityStartEffect. Trace: fields 72 then 51 build a
            // TriggeredAbilityStartEffect first, and field 51 then merges it into a
            // TriggeredAbilityEndEffect.
            if (num == 72)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.TriggeredAbilityStartEffect))
                {
                    BravoNor.Engine.Effects.TriggeredAbilityStartEffect newEffect = new BravoNor.Engine.Effects.TriggeredAbilityStartEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.TriggeredAbilityStartEffect triggeredAbilityStartEffect = (BravoNor.Engine.Effects.TriggeredAbilityStartEffect)obj;
                SubItemToken subItemToken71 = ProtoReader.StartSubItem(reader);
                // The TriggeredAbilityStartEffect reader's return value becomes obj.
                BravoNor.Engine.Effects.TriggeredAbilityStartEffect triggeredAbilityStartEffect2 = BitSmasher.Read(triggeredAbilityStartEffect, reader);
                ProtoReader.EndSubItem(subItemToken71, reader);
                obj = triggeredAbilityStartEffect2;
                continue;
            }
            // Field 73 wraps a TurnEndEffect, handled like field 1.
            if (num == 73)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.TurnEndEffect))
                {
                    BravoNor.Engine.Effects.TurnEndEffect newEffect = new BravoNor.Engine.Effects.TurnEndEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.TurnEndEffect turnEndEffect = (BravoNor.Engine.Effects.TurnEndEffect)obj;
                SubItemToken subItemToken72 = ProtoReader.StartSubItem(reader);
                // The TurnEndEffect overload reads the nested fields.
                BravoNor.Engine.Effects.TurnEndEffect turnEndEffect2 = BitSmasher.Read(turnEndEffect, reader);
                ProtoReader.EndSubItem(subItemToken72, reader);
                obj = turnEndEffect2;
                continue;
            }
            // Field 74 wraps a TurnIntoGravestoneEffect, converted and read with the field 1
            // steps.
            if (num == 74)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.TurnIntoGravestoneEffect))
                {
                    BravoNor.Engine.Effects.TurnIntoGravestoneEffect newEffect = new BravoNor.Engine.Effects.TurnIntoGravestoneEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.TurnIntoGravestoneEffect turnIntoGravestoneEffect = (BravoNor.Engine.Effects.TurnIntoGravestoneEffect)obj;
                SubItemToken subItemToken73 = ProtoReader.StartSubItem(reader);
                // The nested read for field 74 stays within its own sub-message.
                BravoNor.Engine.Effects.TurnIntoGravestoneEffect turnIntoGravestoneEffect2 = BitSmasher.Read(turnIntoGravestoneEffect, reader);
                ProtoReader.EndSubItem(subItemToken73, reader);
                obj = turnIntoGravestoneEffect2;
                continue;
            }
            // Field 75 wraps a TurnStartCompleteEffect; field 76 is TurnStartEffect, a separate
            // type, so the two convert into each other through Merge unless one derives from the
            // other.
            if (num == 75)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.TurnStartCompleteEffect))
                {
                    BravoNor.Engine.Effects.TurnStartCompleteEffect newEffect = new BravoNor.Engine.Effects.TurnStartCompleteEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.TurnStartCompleteEffect turnStartCompleteEffect = (BravoNor.Engine.Effects.TurnStartCompleteEffect)obj;
                SubItemToken subItemToken74 = ProtoReader.StartSubItem(reader);
                // The TurnStartCompleteEffect reader's result replaces obj.
                BravoNor.Engine.Effects.TurnStartCompleteEffect turnStartCompleteEffect2 = BitSmasher.Read(turnStartCompleteEffect, reader);
                ProtoReader.EndSubItem(subItemToken74, reader);
                obj = turnStartCompleteEffect2;
                continue;
            }
            // Field 76 wraps a TurnStartEffect, following the field 1 pattern.
            if (num == 76)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.TurnStartEffect))
                {
                    BravoNor.Engine.Effects.TurnStartEffect newEffect = new BravoNor.Engine.Effects.TurnStartEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.TurnStartEffect turnStartEffect = (BravoNor.Engine.Effects.TurnStartEffect)obj;
                SubItemToken subItemToken75 = ProtoReader.StartSubItem(reader);
                // The TurnStartEffect overload reads the sub-message.
                BravoNor.Engine.Effects.TurnStartEffect turnStartEffect2 = BitSmasher.Read(turnStartEffect, reader);
                ProtoReader.EndSubItem(subItemToken75, reader);
                obj = turnStartEffect2;
                continue;
            }
            // Field 77 wraps an UnslowEffect. Trace: fields 67 then 77 yield a SlowEffect first,
            // then a new UnslowEffect with the SlowEffect merged into it.
            if (num == 77)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.UnslowEffect))
                {
                    BravoNor.Engine.Effects.UnslowEffect newEffect = new BravoNor.Engine.Effects.UnslowEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.UnslowEffect unslowEffect = (BravoNor.Engine.Effects.UnslowEffect)obj;
                SubItemToken subItemToken76 = ProtoReader.StartSubItem(reader);
                // The UnslowEffect reader's return value becomes obj.
                BravoNor.Engine.Effects.UnslowEffect unslowEffect2 = BitSmasher.Read(unslowEffect, reader);
                ProtoReader.EndSubItem(subItemToken76, reader);
                obj = unslowEffect2;
                continue;
            }
            // Field 78 wraps a FrenzyEffect; field 7 names CheckFrenzyEffect, a different type
            // with its own branch.
            if (num == 78)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.FrenzyEffect))
                {
                    BravoNor.Engine.Effects.FrenzyEffect newEffect = new BravoNor.Engine.Effects.FrenzyEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.FrenzyEffect frenzyEffect = (BravoNor.Engine.Effects.FrenzyEffect)obj;
                SubItemToken subItemToken77 = ProtoReader.StartSubItem(reader);
                // The FrenzyEffect overload reads the nested fields.
                BravoNor.Engine.Effects.FrenzyEffect frenzyEffect2 = BitSmasher.Read(frenzyEffect, reader);
                ProtoReader.EndSubItem(subItemToken77, reader);
                obj = frenzyEffect2;
                continue;
            }
            // Field 79 wraps a StateCheckEffect, handled like field 1.
            if (num == 79)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.StateCheckEffect))
                {
                    BravoNor.Engine.Effects.StateCheckEffect newEffect = new BravoNor.Engine.Effects.StateCheckEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.StateCheckEffect stateCheckEffect = (BravoNor.Engine.Effects.StateCheckEffect)obj;
                SubItemToken subItemToken78 = ProtoReader.StartSubItem(reader);
                // The StateCheckEffect reader's result replaces obj.
                BravoNor.Engine.Effects.StateCheckEffect stateCheckEffect2 = BitSmasher.Read(stateCheckEffect, reader);
                ProtoReader.EndSubItem(subItemToken78, reader);
                obj = stateCheckEffect2;
                continue;
            }
            // Field 80 wraps a SetStatEffect, the highest field number with a branch; 81 and above
            // fall through to the skip below.
            if (num == 80)
            {
                if (obj != null && !(obj is BravoNor.Engine.Effects.SetStatEffect))
                {
                    BravoNor.Engine.Effects.SetStatEffect newEffect = new BravoNor.Engine.Effects.SetStatEffect();
                    ProtoReader.NoteObject(newEffect, reader);
                    obj = (BravoNor.Engine.NonBlockingEffect)ProtoReader.Merge(reader, obj, newEffect);
                }
                BravoNor.Engine.Effects.SetStatEffect setStatEffect = (BravoNor.Engine.Effects.SetStatEffect)obj;
                SubItemToken subItemToken79 = ProtoReader.StartSubItem(reader);
                // The SetStatEffect overload reads the final branched sub-message type.
                BravoNor.Engine.Effects.SetStatEffect setStatEffect2 = BitSmasher.Read(setStatEffect, reader);
                ProtoReader.EndSubItem(subItemToken79, reader);
                obj = setStatEffect2;
                continue;
            }
            // Only field numbers with no branch get here, namely 4 and anything above 80, since
            // the loop admits only positive numbers. A missing object is created as the plain base
            // type, so an unrecognized field still leaves a result. A later field with a branch
            // then converts that base object through Merge like any other object of the wrong
            // type.
            if (obj == null)
            {
                // The base NonBlockingEffect is built with its parameterless constructor. It is
                // the only non-derived type this method ever creates.
                BravoNor.Engine.NonBlockingEffect nonBlockingEffect = new BravoNor.Engine.NonBlockingEffect();
                // Registered with the reader right after construction, the same as every derived
                // instance built above.
                ProtoReader.NoteObject(nonBlockingEffect, reader);
                obj = nonBlockingEffect;
            }
            // SkipField discards the unrecognized field's data according to its wire type, which
            // keeps the reader aligned on the next header. It runs whether or not obj was just
            // created. Example: fields 4 then 18 on a null obj give a base NonBlockingEffect, the
            // field 4 data is skipped, and field 18 then converts the object into a DamageEffect
            // through Merge.
            reader.SkipField();
        }
        // An empty message, where the first ReadFieldHeader already returns zero, leaves obj as it
        // came in. If that was null, or if the last subtype reader returned null, a base instance
        // is made here, so the method never returns null.
        if (obj == null)
        {
            BravoNor.Engine.NonBlockingEffect nonBlockingEffect2 = new BravoNor.Engine.NonBlockingEffect();
            ProtoReader.NoteObject(nonBlockingEffect2, reader);
            obj = nonBlockingEffect2;
        }
        // The result may differ from the argument, either because a field converted it to another
        // type or because a subtype reader returned a different instance, so callers must keep the
        // returned reference.
        return obj;
    }
}
