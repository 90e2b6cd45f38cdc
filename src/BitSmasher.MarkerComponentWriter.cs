/*
 * Writes the subtype wrapper of a MarkerComponent in protobuf wire format. The runtime object is
 * tested against a fixed chain of component types with `as`, and the first type that matches gets
 * a length-delimited field whose number identifies that subtype. The object is then serialized
 * inside that field through the Write overload for the matched type. Every branch makes the same
 * calls in the same order on the shared ProtoWriter: field header, StartSubItem, typed Write, then
 * EndSubItem with the token StartSubItem returned. Only one branch runs per call, so at most one
 * subtype field is emitted. When nothing matches, an object whose type is exactly MarkerComponent
 * produces no output here, and any other type makes TypeModel.ThrowUnexpectedSubtype raise an
 * error.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class BitSmasher : TypeModel {
    /// <summary>
    /// Takes the component to encode and the writer that receives the bytes. The result is found by
    /// a linear chain of 68 casts, tried in source order, and the first one that succeeds decides
    /// the field number. A type near the end of the chain costs more tests than one near the start:
    /// a Blocking object needs 68 casts. A null component fails every cast, since `as` on null
    /// yields null, and then reaches component.GetType() at the bottom, which throws
    /// NullReferenceException.
    /// </summary>
    static void Write(BravoNor.Engine.Components.MarkerComponent component, ProtoWriter dest) {
        // First test in the chain. `as` returns null instead of throwing when the object is not a
        // Burst, so the else branch can go on testing. A Burst, or any type derived from it, is
        // taken here and never reaches a later test. Because the first successful cast wins, a
        // type listed lower down that derived from one listed higher up would be handled by the
        // higher branch.
        var hasValue = component as BravoNor.Engine.Components.Burst;
        if (hasValue != null) {
            // Field 1 with WireType.String, the length-delimited wire type with value 2, gives the
            // tag (1 << 3) | 2 = 10. That tag is written as the single varint byte 0x0A. The field
            // number, not the type name, is what identifies a Burst in the bytes, so the pair must
            // stay fixed for data already written to stay readable.
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            // StartSubItem opens a length-delimited body on dest and returns a token for it, with
            // null passed as the instance argument. Everything written until EndSubItem receives
            // this same token becomes the field's payload. The byte count of that payload becomes
            // the length prefix that follows the tag.
            var token = ProtoWriter.StartSubItem(null, dest);
            // Overload resolution picks Write by the static type of hasValue, which is Burst. The
            // subtype's own members therefore land inside the sub-item opened above, not directly
            // in the enclosing message.
            Write(hasValue, dest);
            // Handing back this exact token keeps sub-items properly nested on the shared writer.
            // Worked example: if the Burst body came to 3 bytes, dest would hold 0x0A 0x03
            // followed by those 3 bytes. An empty body still gives 0x0A 0x00, so the subtype is
            // recorded even when it carries no data.
            ProtoWriter.EndSubItem(token, dest);
        } else {
            // Reached only after the Burst cast fails. WaterTerrain is the second type tried, so a
            // WaterTerrain object costs two `as` checks before anything is written.
            var hasValue0 = component as BravoNor.Engine.Components.WaterTerrain;
            if (hasValue0 != null) {
                // Field 4 gives tag (4 << 3) | 2 = 34, one byte 0x22. The numbers in this chain
                // rise from branch to branch but skip some values. What matters is that no two
                // branches share a number, because each number is the only thing that tells a
                // reader which subtype follows.
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                // token0 belongs to this branch alone. Each branch declares its own token
                // variable, and both calls that use it sit in one block, so opening and closing
                // always pair up on the same path.
                var token0 = ProtoWriter.StartSubItem(null, dest);
                Write(hasValue0, dest);
                ProtoWriter.EndSubItem(token0, dest);
            } else {
                // Third test, reached once neither Burst nor WaterTerrain matched.
                var hasValue1 = component as BravoNor.Engine.Components.Continuous;
                if (hasValue1 != null) {
                    // Field 6 gives tag 6 * 8 + 2 = 50, byte 0x32. Multiplying by 8 and adding 2
                    // is the same as the shift-and-or used for field 1, since the wire type fills
                    // the low three bits.
                    ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                    var token1 = ProtoWriter.StartSubItem(null, dest);
                    // The body written here is measured between StartSubItem and EndSubItem. A
                    // Continuous whose members encode to 200 bytes would get a two-byte length
                    // prefix, 0xC8 0x01, because 200 exceeds the 127 that fits in one varint byte.
                    Write(hasValue1, dest);
                    ProtoWriter.EndSubItem(token1, dest);
                } else {
                    // Fourth test. Three failed casts come before this one, and each later test
                    // adds one more.
                    var hasValue2 = component as BravoNor.Engine.Components.DestroyCardEffectDescriptor;
                    if (hasValue2 != null) {
                        // Field 7 gives tag 58, byte 0x3A.
                        ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                        var token2 = ProtoWriter.StartSubItem(null, dest);
                        Write(hasValue2, dest);
                        ProtoWriter.EndSubItem(token2, dest);
                    } else {
                        // Fifth test in the chain, for DiscardFromPlayTrigger.
                        var hasValue3 = component as BravoNor.Engine.Components.DiscardFromPlayTrigger;
                        if (hasValue3 != null) {
                            // Field 8 gives tag 66, byte 0x42. Field number 9 does not occur in
                            // the chain, and the tag sequence simply jumps from 66 to the 82 of
                            // the next branch.
                            ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                            var token3 = ProtoWriter.StartSubItem(null, dest);
                            Write(hasValue3, dest);
                            ProtoWriter.EndSubItem(token3, dest);
                        } else {
                            // Sixth test. ExtraAttackTrigger, a separate type, is tried much later
                            // at position 39, so the two are told apart only by whichever cast
                            // succeeds first.
                            var hasValue4 = component as BravoNor.Engine.Components.ExtraAttackEffectDescriptor;
                            if (hasValue4 != null) {
                                // Field 10 gives tag 82, byte 0x52.
                                ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
                                var token4 = ProtoWriter.StartSubItem(null, dest);
                                // Same three-step pattern as the branches above. The typed Write
                                // writes only inside the open sub-item, and this method writes
                                // nothing after the matching EndSubItem.
                                Write(hasValue4, dest);
                                ProtoWriter.EndSubItem(token4, dest);
                            } else {
                                // Seventh test. PlaysFaceDown, tried at position 12, is a
                                // different type and gets its own field number.
                                var hasValue5 = component as BravoNor.Engine.Components.FaceDown;
                                if (hasValue5 != null) {
                                    // Field 11 gives tag 90, byte 0x5A.
                                    ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
                                    var token5 = ProtoWriter.StartSubItem(null, dest);
                                    Write(hasValue5, dest);
                                    ProtoWriter.EndSubItem(token5, dest);
                                } else {
                                    // Eighth test, the second of the terrain types in the chain.
                                    // WaterTerrain came second and HighgroundTerrain follows at
                                    // ninth.
                                    var hasValue6 = component as BravoNor.Engine.Components.GrassTerrain;
                                    if (hasValue6 != null) {
                                        // Field 12 gives tag 98, byte 0x62.
                                        ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
                                        var token6 = ProtoWriter.StartSubItem(null, dest);
                                        Write(hasValue6, dest);
                                        ProtoWriter.EndSubItem(token6, dest);
                                    } else {
                                        // Ninth test. Only after this cast fails does the chain
                                        // move on to effect descriptors again.
                                        var hasValue7 = component as BravoNor.Engine.Components.HighgroundTerrain;
                                        if (hasValue7 != null) {
                                            // Field 13 gives tag 106, byte 0x6A.
                                            ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
                                            var token7 = ProtoWriter.StartSubItem(null, dest);
                                            Write(hasValue7, dest);
                                            ProtoWriter.EndSubItem(token7, dest);
                                        } else {
                                            // Tenth test, for MoveCardToLanesEffectDescriptor.
                                            var hasValue8 = component as BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor;
                                            if (hasValue8 != null) {
                                                // Field 14 gives tag 114, byte 0x72. This is the
                                                // highest number in the chain whose tag still fits
                                                // in one byte, because any tag up to 127 needs no
                                                // continuation bit.
                                                ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
                                                var token8 = ProtoWriter.StartSubItem(null, dest);
                                                // Together with the one-byte tag above, a small body
                                                // keeps this whole field compact. A 2-byte body, for
                                                // example, gives 0x72 0x02 plus the 2 bytes, 4 bytes
                                                // in all.
                                                Write(hasValue8, dest);
                                                ProtoWriter.EndSubItem(token8, dest);
                                            } else {
                                                // Eleventh test. From this branch on, every match
                                                // also means a longer tag, as the header below
                                                // shows.
                                                var hasValue9 = component as BravoNor.Engine.Components.Plants;
                                                if (hasValue9 != null) {
                                                    // Field 16 gives tag 130, which exceeds 127, so the
                                                    // varint takes two bytes. The low seven bits, 2,
                                                    // with the continuation bit set make 0x82, and 130
                                                    // >> 7 = 1 makes 0x01. Every later branch also
                                                    // writes a two-byte tag, because even field 80 gives
                                                    // only 642, well below the 16384 a third byte would
                                                    // need.
                                                    ProtoWriter.WriteFieldHeader(16, WireType.String, dest);
                                                    var token9 = ProtoWriter.StartSubItem(null, dest);
                                                    // With a 5-byte Plants body the field comes to 0x82
                                                    // 0x01 0x05 plus those 5 bytes, 8 bytes in total.
                                                    Write(hasValue9, dest);
                                                    ProtoWriter.EndSubItem(token9, dest);
                                                } else {
                                                    // Twelfth test, for PlaysFaceDown.
                                                    var hasValue10 = component as BravoNor.Engine.Components.PlaysFaceDown;
                                                    if (hasValue10 != null) {
                                                        // Field 18 gives tag 146, bytes 0x92 0x01. For this
                                                        // whole chain, the second tag byte equals the field
                                                        // number shifted right by four: 18 >> 4 = 1.
                                                        ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
                                                        var token10 = ProtoWriter.StartSubItem(null, dest);
                                                        Write(hasValue10, dest);
                                                        ProtoWriter.EndSubItem(token10, dest);
                                                    } else {
                                                        // Thirteenth test. The many trigger types further
                                                        // down are tested separately, each with its own
                                                        // cast.
                                                        var hasValue11 = component as BravoNor.Engine.Components.PlayTrigger;
                                                        if (hasValue11 != null) {
                                                            // Field 19 gives tag 154, bytes 0x9A 0x01.
                                                            ProtoWriter.WriteFieldHeader(19, WireType.String, dest);
                                                            var token11 = ProtoWriter.StartSubItem(null, dest);
                                                            Write(hasValue11, dest);
                                                            ProtoWriter.EndSubItem(token11, dest);
                                                        } else {
                                                            // Fourteenth test, for
                                                            // ReturnCardToPlayersDeckEffectDescriptor.
                                                            // ReturnToHandFromPlayEffectDescriptor comes later,
                                                            // at the 26th test.
                                                            var hasValue12 = component as BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor;
                                                            if (hasValue12 != null) {
                                                                // Field 20 gives tag 162, bytes 0xA2 0x01.
                                                                ProtoWriter.WriteFieldHeader(20, WireType.String, dest);
                                                                var token12 = ProtoWriter.StartSubItem(null, dest);
                                                                Write(hasValue12, dest);
                                                                ProtoWriter.EndSubItem(token12, dest);
                                                            } else {
                                                                // Fifteenth test. RevealPhaseEndTrigger is tested
                                                                // far later, at the 62nd position.
                                                                var hasValue13 = component as BravoNor.Engine.Components.RevealTrigger;
                                                                if (hasValue13 != null) {
                                                                    // Field 21 gives tag 170, bytes 0xAA 0x01.
                                                                    ProtoWriter.WriteFieldHeader(21, WireType.String, dest);
                                                                    var token13 = ProtoWriter.StartSubItem(null, dest);
                                                                    Write(hasValue13, dest);
                                                                    ProtoWriter.EndSubItem(token13, dest);
                                                                } else {
                                                                    // Sixteenth test. Slowed is tried before
                                                                    // SlowEffectDescriptor, at 17th, and SlowedTrigger,
                                                                    // at 37th. If either of those derived from Slowed,
                                                                    // this branch would claim it first.
                                                                    var hasValue14 = component as BravoNor.Engine.Components.Slowed;
                                                                    if (hasValue14 != null) {
                                                                        // Field 22 gives tag 178, bytes 0xB2 0x01.
                                                                        ProtoWriter.WriteFieldHeader(22, WireType.String, dest);
                                                                        var token14 = ProtoWriter.StartSubItem(null, dest);
                                                                        Write(hasValue14, dest);
                                                                        ProtoWriter.EndSubItem(token14, dest);
                                                                    } else {
                                                                        // Seventeenth test, for SlowEffectDescriptor.
                                                                        var hasValue15 = component as BravoNor.Engine.Components.SlowEffectDescriptor;
                                                                        if (hasValue15 != null) {
                                                                            // Field 23 gives tag 186, bytes 0xBA 0x01.
                                                                            ProtoWriter.WriteFieldHeader(23, WireType.String, dest);
                                                                            var token15 = ProtoWriter.StartSubItem(null, dest);
                                                                            // Only the SlowEffectDescriptor overload is chosen
                                                                            // here, even if the object is of a more derived
                                                                            // type, because overload resolution uses the static
                                                                            // type of hasValue15.
                                                                            Write(hasValue15, dest);
                                                                            ProtoWriter.EndSubItem(token15, dest);
                                                                        } else {
                                                                            // Eighteenth test. SuperpowerPoolElement comes
                                                                            // before Superpower, at 23rd, and PrimarySuperpower,
                                                                            // at 61st, so each of those three names reaches its
                                                                            // own branch only if the casts before it failed.
                                                                            var hasValue16 = component as BravoNor.Engine.Components.SuperpowerPoolElement;
                                                                            if (hasValue16 != null) {
                                                                                // Field 24 gives tag 194, bytes 0xC2 0x01.
                                                                                ProtoWriter.WriteFieldHeader(24, WireType.String, dest);
                                                                                var token16 = ProtoWriter.StartSubItem(null, dest);
                                                                                Write(hasValue16, dest);
                                                                                ProtoWriter.EndSubItem(token16, dest);
                                                                            } else {
                                                                                // Nineteenth test. SurprisePhaseStartTrigger is a
                                                                                // separate cast, tried at 49th position.
                                                                                var hasValue17 = component as BravoNor.Engine.Components.Surprise;
                                                                                if (hasValue17 != null) {
                                                                                    // Field 25 gives tag 202, bytes 0xCA 0x01.
                                                                                    ProtoWriter.WriteFieldHeader(25, WireType.String, dest);
                                                                                    var token17 = ProtoWriter.StartSubItem(null, dest);
                                                                                    Write(hasValue17, dest);
                                                                                    ProtoWriter.EndSubItem(token17, dest);
                                                                                } else {
                                                                                    // Twentieth test, for TargetedEffectComponent.
                                                                                    var hasValue18 = component as BravoNor.Engine.Components.TargetedEffectComponent;
                                                                                    if (hasValue18 != null) {
                                                                                        // Field 26 gives tag 210, bytes 0xD2 0x01.
                                                                                        ProtoWriter.WriteFieldHeader(26, WireType.String, dest);
                                                                                        var token18 = ProtoWriter.StartSubItem(null, dest);
                                                                                        Write(hasValue18, dest);
                                                                                        ProtoWriter.EndSubItem(token18, dest);
                                                                                    } else {
                                                                                        // Twenty-first test, for
                                                                                        // TargetsCardAndLaneComponent.
                                                                                        var hasValue19 = component as BravoNor.Engine.Components.TargetsCardAndLaneComponent;
                                                                                        if (hasValue19 != null) {
                                                                                            // Field 27 gives tag 218, bytes 0xDA 0x01.
                                                                                            ProtoWriter.WriteFieldHeader(27, WireType.String, dest);
                                                                                            var token19 = ProtoWriter.StartSubItem(null, dest);
                                                                                            Write(hasValue19, dest);
                                                                                            ProtoWriter.EndSubItem(token19, dest);
                                                                                        } else {
                                                                                            // Twenty-second test. Zombies and Plants, at 11th,
                                                                                            // are matched independently, each with its own
                                                                                            // field.
                                                                                            var hasValue20 = component as BravoNor.Engine.Components.Zombies;
                                                                                            if (hasValue20 != null) {
                                                                                                // Field 28 gives tag 226, bytes 0xE2 0x01.
                                                                                                ProtoWriter.WriteFieldHeader(28, WireType.String, dest);
                                                                                                var token20 = ProtoWriter.StartSubItem(null, dest);
                                                                                                Write(hasValue20, dest);
                                                                                                ProtoWriter.EndSubItem(token20, dest);
                                                                                            } else {
                                                                                                // Twenty-third test. A Superpower object passes 22
                                                                                                // failed casts before this one succeeds.
                                                                                                var hasValue21 = component as BravoNor.Engine.Components.Superpower;
                                                                                                if (hasValue21 != null) {
                                                                                                    // Field 29 gives tag 234, bytes 0xEA 0x01.
                                                                                                    ProtoWriter.WriteFieldHeader(29, WireType.String, dest);
                                                                                                    var token21 = ProtoWriter.StartSubItem(null, dest);
                                                                                                    // Write gets the same dest that holds the open
                                                                                                    // sub-item, so nothing written by the overload can
                                                                                                    // escape the length-delimited region until token21
                                                                                                    // is closed.
                                                                                                    Write(hasValue21, dest);
                                                                                                    ProtoWriter.EndSubItem(token21, dest);
                                                                                                } else {
                                                                                                    // Twenty-fourth test, for FreeSunCost.
                                                                                                    var hasValue22 = component as BravoNor.Engine.Components.FreeSunCost;
                                                                                                    if (hasValue22 != null) {
                                                                                                        // Field 30 gives tag 242, bytes 0xF2 0x01. This is
                                                                                                        // the last tag in the chain whose second byte is
                                                                                                        // 0x01. Field 31 does not occur, and the next
                                                                                                        // branch's field, 32, moves the second byte to 0x02.
                                                                                                        ProtoWriter.WriteFieldHeader(30, WireType.String, dest);
                                                                                                        var token22 = ProtoWriter.StartSubItem(null, dest);
                                                                                                        Write(hasValue22, dest);
                                                                                                        ProtoWriter.EndSubItem(token22, dest);
                                                                                                    } else {
                                                                                                        // Twenty-fifth test, for TurnStartTrigger.
                                                                                                        var hasValue23 = component as BravoNor.Engine.Components.TurnStartTrigger;
                                                                                                        if (hasValue23 != null) {
                                                                                                            // Field 32 gives tag 258. Since 258 mod 128 = 2, the
                                                                                                            // first byte is 0x82, and 258 >> 7 = 2 gives the
                                                                                                            // second byte 0x02.
                                                                                                            ProtoWriter.WriteFieldHeader(32, WireType.String, dest);
                                                                                                            var token23 = ProtoWriter.StartSubItem(null, dest);
                                                                                                            Write(hasValue23, dest);
                                                                                                            ProtoWriter.EndSubItem(token23, dest);
                                                                                                        } else {
                                                                                                            // Twenty-sixth test, for
                                                                                                            // ReturnToHandFromPlayEffectDescriptor.
                                                                                                            var hasValue24 = component as BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor;
                                                                                                            if (hasValue24 != null) {
                                                                                                                // Field 33 gives tag 266, bytes 0x8A 0x02. In
                                                                                                                // general, the first byte is 0x80 | ((field & 15) <<
                                                                                                                // 3) | 2, which here is 0x80 | 8 | 2.
                                                                                                                ProtoWriter.WriteFieldHeader(33, WireType.String, dest);
                                                                                                                var token24 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                Write(hasValue24, dest);
                                                                                                                ProtoWriter.EndSubItem(token24, dest);
                                                                                                            } else {
                                                                                                                // Twenty-seventh test. Unusable, at 66th, is a
                                                                                                                // separate type with its own field number.
                                                                                                                var hasValue25 = component as BravoNor.Engine.Components.Unplayable;
                                                                                                                if (hasValue25 != null) {
                                                                                                                    // Field 34 gives tag 274, bytes 0x92 0x02.
                                                                                                                    ProtoWriter.WriteFieldHeader(34, WireType.String, dest);
                                                                                                                    var token25 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                    Write(hasValue25, dest);
                                                                                                                    ProtoWriter.EndSubItem(token25, dest);
                                                                                                                } else {
                                                                                                                    // Twenty-eighth test, for Mulligan.
                                                                                                                    var hasValue26 = component as BravoNor.Engine.Components.Mulligan;
                                                                                                                    if (hasValue26 != null) {
                                                                                                                        // Field 35 gives tag 282, bytes 0x9A 0x02.
                                                                                                                        ProtoWriter.WriteFieldHeader(35, WireType.String, dest);
                                                                                                                        var token26 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                        Write(hasValue26, dest);
                                                                                                                        ProtoWriter.EndSubItem(token26, dest);
                                                                                                                    } else {
                                                                                                                        // Twenty-ninth test, for InitialDraw.
                                                                                                                        var hasValue27 = component as BravoNor.Engine.Components.InitialDraw;
                                                                                                                        if (hasValue27 != null) {
                                                                                                                            // Field 36 gives tag 290, bytes 0xA2 0x02.
                                                                                                                            ProtoWriter.WriteFieldHeader(36, WireType.String, dest);
                                                                                                                            var token27 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                            Write(hasValue27, dest);
                                                                                                                            ProtoWriter.EndSubItem(token27, dest);
                                                                                                                        } else {
                                                                                                                            // Thirtieth test. DamageTrigger is checked before
                                                                                                                            // DeadlyDamage and DamageEffectRedirector, so only
                                                                                                                            // objects that fail this cast reach those two.
                                                                                                                            var hasValue28 = component as BravoNor.Engine.Components.DamageTrigger;
                                                                                                                            if (hasValue28 != null) {
                                                                                                                                // Field 37 gives tag 298, bytes 0xAA 0x02.
                                                                                                                                ProtoWriter.WriteFieldHeader(37, WireType.String, dest);
                                                                                                                                var token28 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                Write(hasValue28, dest);
                                                                                                                                ProtoWriter.EndSubItem(token28, dest);
                                                                                                                            } else {
                                                                                                                                // Thirty-first test, for DeadlyDamage. Dead, at
                                                                                                                                // 58th, is a different cast.
                                                                                                                                var hasValue29 = component as BravoNor.Engine.Components.DeadlyDamage;
                                                                                                                                if (hasValue29 != null) {
                                                                                                                                    // Field 38 gives tag 306, bytes 0xB2 0x02.
                                                                                                                                    ProtoWriter.WriteFieldHeader(38, WireType.String, dest);
                                                                                                                                    var token29 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                    Write(hasValue29, dest);
                                                                                                                                    ProtoWriter.EndSubItem(token29, dest);
                                                                                                                                } else {
                                                                                                                                    // Thirty-second test, for MarkedForDeath.
                                                                                                                                    var hasValue30 = component as BravoNor.Engine.Components.MarkedForDeath;
                                                                                                                                    if (hasValue30 != null) {
                                                                                                                                        // Field 39 gives tag 314, bytes 0xBA 0x02. The chain
                                                                                                                                        // then skips field 40, so the next tag jumps
                                                                                                                                        // straight to 330.
                                                                                                                                        ProtoWriter.WriteFieldHeader(39, WireType.String, dest);
                                                                                                                                        var token30 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                        Write(hasValue30, dest);
                                                                                                                                        ProtoWriter.EndSubItem(token30, dest);
                                                                                                                                    } else {
                                                                                                                                        // Thirty-third test. LaneCombatEndTrigger precedes
                                                                                                                                        // LaneCombatStartTrigger, at 41st, and
                                                                                                                                        // CombatEndTrigger, at 43rd, so the source order
                                                                                                                                        // here is not the order of the field numbers' names.
                                                                                                                                        var hasValue31 = component as BravoNor.Engine.Components.LaneCombatEndTrigger;
                                                                                                                                        if (hasValue31 != null) {
                                                                                                                                            // Field 41 gives tag 330, bytes 0xCA 0x02.
                                                                                                                                            ProtoWriter.WriteFieldHeader(41, WireType.String, dest);
                                                                                                                                            var token31 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                            Write(hasValue31, dest);
                                                                                                                                            ProtoWriter.EndSubItem(token31, dest);
                                                                                                                                        } else {
                                                                                                                                            // Thirty-fourth test. DrawCardFromSubsetTrigger is
                                                                                                                                            // tried at 67th. If it derived from DrawCardTrigger,
                                                                                                                                            // this earlier branch would take it and it would be
                                                                                                                                            // written under field 42, not 79.
                                                                                                                                            var hasValue32 = component as BravoNor.Engine.Components.DrawCardTrigger;
                                                                                                                                            if (hasValue32 != null) {
                                                                                                                                                // Field 42 gives tag 338, bytes 0xD2 0x02.
                                                                                                                                                ProtoWriter.WriteFieldHeader(42, WireType.String, dest);
                                                                                                                                                var token32 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                Write(hasValue32, dest);
                                                                                                                                                ProtoWriter.EndSubItem(token32, dest);
                                                                                                                                            } else {
                                                                                                                                                // Thirty-fifth test, for BuffTrigger.
                                                                                                                                                var hasValue33 = component as BravoNor.Engine.Components.BuffTrigger;
                                                                                                                                                if (hasValue33 != null) {
                                                                                                                                                    // Field 43 gives tag 346, bytes 0xDA 0x02.
                                                                                                                                                    ProtoWriter.WriteFieldHeader(43, WireType.String, dest);
                                                                                                                                                    var token33 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                    Write(hasValue33, dest);
                                                                                                                                                    ProtoWriter.EndSubItem(token33, dest);
                                                                                                                                                } else {
                                                                                                                                                    // Thirty-sixth test, for CreateInFront.
                                                                                                                                                    var hasValue34 = component as BravoNor.Engine.Components.CreateInFront;
                                                                                                                                                    if (hasValue34 != null) {
                                                                                                                                                        // Field 44 gives tag 354, bytes 0xE2 0x02.
                                                                                                                                                        ProtoWriter.WriteFieldHeader(44, WireType.String, dest);
                                                                                                                                                        var token34 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                        Write(hasValue34, dest);
                                                                                                                                                        ProtoWriter.EndSubItem(token34, dest);
                                                                                                                                                    } else {
                                                                                                                                                        // Thirty-seventh test, for SlowedTrigger. Any object
                                                                                                                                                        // that is a Slowed was already taken at the 16th
                                                                                                                                                        // test and never gets here.
                                                                                                                                                        var hasValue35 = component as BravoNor.Engine.Components.SlowedTrigger;
                                                                                                                                                        if (hasValue35 != null) {
                                                                                                                                                            // Field 45 gives tag 362, bytes 0xEA 0x02.
                                                                                                                                                            ProtoWriter.WriteFieldHeader(45, WireType.String, dest);
                                                                                                                                                            var token35 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                            Write(hasValue35, dest);
                                                                                                                                                            ProtoWriter.EndSubItem(token35, dest);
                                                                                                                                                        } else {
                                                                                                                                                            // Thirty-eighth test. DestroyCardEffectDescriptor
                                                                                                                                                            // was tried at fourth, so only objects that are not
                                                                                                                                                            // of that type are tested here.
                                                                                                                                                            var hasValue36 = component as BravoNor.Engine.Components.DestroyCardTrigger;
                                                                                                                                                            if (hasValue36 != null) {
                                                                                                                                                                // Field 46 gives tag 370, bytes 0xF2 0x02.
                                                                                                                                                                ProtoWriter.WriteFieldHeader(46, WireType.String, dest);
                                                                                                                                                                var token36 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                Write(hasValue36, dest);
                                                                                                                                                                ProtoWriter.EndSubItem(token36, dest);
                                                                                                                                                            } else {
                                                                                                                                                                // Thirty-ninth test, for ExtraAttackTrigger.
                                                                                                                                                                var hasValue37 = component as BravoNor.Engine.Components.ExtraAttackTrigger;
                                                                                                                                                                if (hasValue37 != null) {
                                                                                                                                                                    // Field 47 gives tag 378, bytes 0xFA 0x02. This is
                                                                                                                                                                    // the largest tag with second byte 0x02, since 47 >>
                                                                                                                                                                    // 4 = 2 and 48 >> 4 = 3.
                                                                                                                                                                    ProtoWriter.WriteFieldHeader(47, WireType.String, dest);
                                                                                                                                                                    var token37 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                    Write(hasValue37, dest);
                                                                                                                                                                    ProtoWriter.EndSubItem(token37, dest);
                                                                                                                                                                } else {
                                                                                                                                                                    // Fortieth test, for HealTrigger.
                                                                                                                                                                    var hasValue38 = component as BravoNor.Engine.Components.HealTrigger;
                                                                                                                                                                    if (hasValue38 != null) {
                                                                                                                                                                        // Field 48 gives tag 386. Since 386 = 3 * 128 + 2,
                                                                                                                                                                        // the bytes are 0x82 0x03.
                                                                                                                                                                        ProtoWriter.WriteFieldHeader(48, WireType.String, dest);
                                                                                                                                                                        var token38 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                        Write(hasValue38, dest);
                                                                                                                                                                        ProtoWriter.EndSubItem(token38, dest);
                                                                                                                                                                    } else {
                                                                                                                                                                        // Forty-first test, for LaneCombatStartTrigger.
                                                                                                                                                                        var hasValue39 = component as BravoNor.Engine.Components.LaneCombatStartTrigger;
                                                                                                                                                                        if (hasValue39 != null) {
                                                                                                                                                                            // Field 49 gives tag 394, bytes 0x8A 0x03.
                                                                                                                                                                            ProtoWriter.WriteFieldHeader(49, WireType.String, dest);
                                                                                                                                                                            var token39 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                            Write(hasValue39, dest);
                                                                                                                                                                            ProtoWriter.EndSubItem(token39, dest);
                                                                                                                                                                        } else {
                                                                                                                                                                            // Forty-second test, for CombatStartTrigger. The
                                                                                                                                                                            // lane combat variants are matched by their own
                                                                                                                                                                            // casts, LaneCombatEndTrigger at 33rd and
                                                                                                                                                                            // LaneCombatStartTrigger at 41st.
                                                                                                                                                                            var hasValue40 = component as BravoNor.Engine.Components.CombatStartTrigger;
                                                                                                                                                                            if (hasValue40 != null) {
                                                                                                                                                                                // Field 50 gives tag 402, bytes 0x92 0x03.
                                                                                                                                                                                ProtoWriter.WriteFieldHeader(50, WireType.String, dest);
                                                                                                                                                                                var token40 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                Write(hasValue40, dest);
                                                                                                                                                                                ProtoWriter.EndSubItem(token40, dest);
                                                                                                                                                                            } else {
                                                                                                                                                                                // Forty-third test, for CombatEndTrigger.
                                                                                                                                                                                var hasValue41 = component as BravoNor.Engine.Components.CombatEndTrigger;
                                                                                                                                                                                if (hasValue41 != null) {
                                                                                                                                                                                    // Field 51 gives tag 410, bytes 0x9A 0x03.
                                                                                                                                                                                    ProtoWriter.WriteFieldHeader(51, WireType.String, dest);
                                                                                                                                                                                    var token41 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                    Write(hasValue41, dest);
                                                                                                                                                                                    ProtoWriter.EndSubItem(token41, dest);
                                                                                                                                                                                } else {
                                                                                                                                                                                    // Forty-fourth test, for Multishot.
                                                                                                                                                                                    var hasValue42 = component as BravoNor.Engine.Components.Multishot;
                                                                                                                                                                                    if (hasValue42 != null) {
                                                                                                                                                                                        // Field 52 gives tag 418, bytes 0xA2 0x03.
                                                                                                                                                                                        ProtoWriter.WriteFieldHeader(52, WireType.String, dest);
                                                                                                                                                                                        var token42 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                        Write(hasValue42, dest);
                                                                                                                                                                                        ProtoWriter.EndSubItem(token42, dest);
                                                                                                                                                                                    } else {
                                                                                                                                                                                        // Forty-fifth test. TriggeredThisTurn comes before
                                                                                                                                                                                        // TriggeredThisGame, at 50th, and Triggered, at
                                                                                                                                                                                        // 59th. Had either derived from Triggered, listing
                                                                                                                                                                                        // it earlier would keep it from being written as a
                                                                                                                                                                                        // plain Triggered.
                                                                                                                                                                                        var hasValue43 = component as BravoNor.Engine.Components.TriggeredThisTurn;
                                                                                                                                                                                        if (hasValue43 != null) {
                                                                                                                                                                                            // Field 53 gives tag 426, bytes 0xAA 0x03.
                                                                                                                                                                                            ProtoWriter.WriteFieldHeader(53, WireType.String, dest);
                                                                                                                                                                                            var token43 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                            Write(hasValue43, dest);
                                                                                                                                                                                            ProtoWriter.EndSubItem(token43, dest);
                                                                                                                                                                                        } else {
                                                                                                                                                                                            // Forty-sixth test. OncePerGameCondition is tested
                                                                                                                                                                                            // later, at 51st.
                                                                                                                                                                                            var hasValue44 = component as BravoNor.Engine.Components.OncePerTurnCondition;
                                                                                                                                                                                            if (hasValue44 != null) {
                                                                                                                                                                                                // Field 54 gives tag 434, bytes 0xB2 0x03.
                                                                                                                                                                                                ProtoWriter.WriteFieldHeader(54, WireType.String, dest);
                                                                                                                                                                                                var token44 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                Write(hasValue44, dest);
                                                                                                                                                                                                ProtoWriter.EndSubItem(token44, dest);
                                                                                                                                                                                            } else {
                                                                                                                                                                                                // Forty-seventh test, for
                                                                                                                                                                                                // TurnIntoGravestoneEffectDescriptor.
                                                                                                                                                                                                var hasValue45 = component as BravoNor.Engine.Components.TurnIntoGravestoneEffectDescriptor;
                                                                                                                                                                                                if (hasValue45 != null) {
                                                                                                                                                                                                    // Field 55 gives tag 442, bytes 0xBA 0x03. Fields 56
                                                                                                                                                                                                    // and 57 do not appear, so the next branch writes
                                                                                                                                                                                                    // 58.
                                                                                                                                                                                                    ProtoWriter.WriteFieldHeader(55, WireType.String, dest);
                                                                                                                                                                                                    var token45 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                    Write(hasValue45, dest);
                                                                                                                                                                                                    ProtoWriter.EndSubItem(token45, dest);
                                                                                                                                                                                                } else {
                                                                                                                                                                                                    // Forty-eighth test, for
                                                                                                                                                                                                    // ShuffleGravestonesEffectDescriptor.
                                                                                                                                                                                                    var hasValue46 = component as BravoNor.Engine.Components.ShuffleGravestonesEffectDescriptor;
                                                                                                                                                                                                    if (hasValue46 != null) {
                                                                                                                                                                                                        // Field 58 gives tag 466, bytes 0xD2 0x03. As a
                                                                                                                                                                                                        // check of the general rule, (58 & 15) << 3 = 80 =
                                                                                                                                                                                                        // 0x50, and 0x80 | 0x50 | 2 = 0xD2.
                                                                                                                                                                                                        ProtoWriter.WriteFieldHeader(58, WireType.String, dest);
                                                                                                                                                                                                        var token46 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                        Write(hasValue46, dest);
                                                                                                                                                                                                        ProtoWriter.EndSubItem(token46, dest);
                                                                                                                                                                                                    } else {
                                                                                                                                                                                                        // Forty-ninth test. Any Surprise object was already
                                                                                                                                                                                                        // taken by the 19th test, so this branch only sees
                                                                                                                                                                                                        // objects that are not Surprise.
                                                                                                                                                                                                        var hasValue47 = component as BravoNor.Engine.Components.SurprisePhaseStartTrigger;
                                                                                                                                                                                                        if (hasValue47 != null) {
                                                                                                                                                                                                            // Field 59 gives tag 474, bytes 0xDA 0x03.
                                                                                                                                                                                                            ProtoWriter.WriteFieldHeader(59, WireType.String, dest);
                                                                                                                                                                                                            var token47 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                            Write(hasValue47, dest);
                                                                                                                                                                                                            ProtoWriter.EndSubItem(token47, dest);
                                                                                                                                                                                                        } else {
                                                                                                                                                                                                            // Fiftieth test, for TriggeredThisGame.
                                                                                                                                                                                                            var hasValue48 = component as BravoNor.Engine.Components.TriggeredThisGame;
                                                                                                                                                                                                            if (hasValue48 != null) {
                                                                                                                                                                                                                // Field 60 gives tag 482, bytes 0xE2 0x03.
                                                                                                                                                                                                                ProtoWriter.WriteFieldHeader(60, WireType.String, dest);
                                                                                                                                                                                                                var token48 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                Write(hasValue48, dest);
                                                                                                                                                                                                                ProtoWriter.EndSubItem(token48, dest);
                                                                                                                                                                                                            } else {
                                                                                                                                                                                                                // Fifty-first test, for OncePerGameCondition.
                                                                                                                                                                                                                var hasValue49 = component as BravoNor.Engine.Components.OncePerGameCondition;
                                                                                                                                                                                                                if (hasValue49 != null) {
                                                                                                                                                                                                                    // Field 61 gives tag 490, bytes 0xEA 0x03. Field 62
                                                                                                                                                                                                                    // is skipped before the next branch.
                                                                                                                                                                                                                    ProtoWriter.WriteFieldHeader(61, WireType.String, dest);
                                                                                                                                                                                                                    var token49 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                    Write(hasValue49, dest);
                                                                                                                                                                                                                    ProtoWriter.EndSubItem(token49, dest);
                                                                                                                                                                                                                } else {
                                                                                                                                                                                                                    // Fifty-second test. Objects reaching it have
                                                                                                                                                                                                                    // already failed the DamageTrigger cast at 30th and
                                                                                                                                                                                                                    // the DeadlyDamage cast at 31st.
                                                                                                                                                                                                                    var hasValue50 = component as BravoNor.Engine.Components.DamageEffectRedirector;
                                                                                                                                                                                                                    if (hasValue50 != null) {
                                                                                                                                                                                                                        // Field 63 gives tag 506, bytes 0xFA 0x03, the last
                                                                                                                                                                                                                        // tag with second byte 0x03. Field 64 is skipped,
                                                                                                                                                                                                                        // and field 65 starts the 0x04 range.
                                                                                                                                                                                                                        ProtoWriter.WriteFieldHeader(63, WireType.String, dest);
                                                                                                                                                                                                                        var token50 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                        Write(hasValue50, dest);
                                                                                                                                                                                                                        ProtoWriter.EndSubItem(token50, dest);
                                                                                                                                                                                                                    } else {
                                                                                                                                                                                                                        // Fifty-third test, for MoveTrigger.
                                                                                                                                                                                                                        var hasValue51 = component as BravoNor.Engine.Components.MoveTrigger;
                                                                                                                                                                                                                        if (hasValue51 != null) {
                                                                                                                                                                                                                            // Field 65 gives tag 522. Since 522 = 4 * 128 + 10,
                                                                                                                                                                                                                            // the bytes are 0x8A 0x04.
                                                                                                                                                                                                                            ProtoWriter.WriteFieldHeader(65, WireType.String, dest);
                                                                                                                                                                                                                            var token51 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                            Write(hasValue51, dest);
                                                                                                                                                                                                                            ProtoWriter.EndSubItem(token51, dest);
                                                                                                                                                                                                                        } else {
                                                                                                                                                                                                                            // Fifty-fourth test, for DiesWhenDrawingOnEmpyDeck.
                                                                                                                                                                                                                            var hasValue52 = component as BravoNor.Engine.Components.DiesWhenDrawingOnEmpyDeck;
                                                                                                                                                                                                                            if (hasValue52 != null) {
                                                                                                                                                                                                                                // Field 66 gives tag 530, bytes 0x92 0x04.
                                                                                                                                                                                                                                ProtoWriter.WriteFieldHeader(66, WireType.String, dest);
                                                                                                                                                                                                                                var token52 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                Write(hasValue52, dest);
                                                                                                                                                                                                                                ProtoWriter.EndSubItem(token52, dest);
                                                                                                                                                                                                                            } else {
                                                                                                                                                                                                                                // Fifty-fifth test, for SuperBlockCard. Blocking, at
                                                                                                                                                                                                                                // 68th, is matched by a separate cast at the very
                                                                                                                                                                                                                                // end.
                                                                                                                                                                                                                                var hasValue53 = component as BravoNor.Engine.Components.SuperBlockCard;
                                                                                                                                                                                                                                if (hasValue53 != null) {
                                                                                                                                                                                                                                    // Field 67 gives tag 538, bytes 0x9A 0x04.
                                                                                                                                                                                                                                    ProtoWriter.WriteFieldHeader(67, WireType.String, dest);
                                                                                                                                                                                                                                    var token53 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                    Write(hasValue53, dest);
                                                                                                                                                                                                                                    ProtoWriter.EndSubItem(token53, dest);
                                                                                                                                                                                                                                } else {
                                                                                                                                                                                                                                    // Fifty-sixth test. TurnInterruptTimer precedes
                                                                                                                                                                                                                                    // TimedTurns, so a TimedTurns object reaches its own
                                                                                                                                                                                                                                    // branch only after this cast fails.
                                                                                                                                                                                                                                    var hasValue54 = component as BravoNor.Engine.Components.TurnInterruptTimer;
                                                                                                                                                                                                                                    if (hasValue54 != null) {
                                                                                                                                                                                                                                        // Field 68 gives tag 546, bytes 0xA2 0x04.
                                                                                                                                                                                                                                        ProtoWriter.WriteFieldHeader(68, WireType.String, dest);
                                                                                                                                                                                                                                        var token54 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                        Write(hasValue54, dest);
                                                                                                                                                                                                                                        ProtoWriter.EndSubItem(token54, dest);
                                                                                                                                                                                                                                    } else {
                                                                                                                                                                                                                                        // Fifty-seventh test, for TimedTurns.
                                                                                                                                                                                                                                        var hasValue55 = component as BravoNor.Engine.Components.TimedTurns;
                                                                                                                                                                                                                                        if (hasValue55 != null) {
                                                                                                                                                                                                                                            // Field 69 gives tag 554, bytes 0xAA 0x04.
                                                                                                                                                                                                                                            ProtoWriter.WriteFieldHeader(69, WireType.String, dest);
                                                                                                                                                                                                                                            var token55 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                            Write(hasValue55, dest);
                                                                                                                                                                                                                                            ProtoWriter.EndSubItem(token55, dest);
                                                                                                                                                                                                                                        } else {
                                                                                                                                                                                                                                            // Fifty-eighth test, for Dead. A Dead object pays
                                                                                                                                                                                                                                            // for 57 failed casts before it is written.
                                                                                                                                                                                                                                            var hasValue56 = component as BravoNor.Engine.Components.Dead;
                                                                                                                                                                                                                                            if (hasValue56 != null) {
                                                                                                                                                                                                                                                // Field 70 gives tag 562, bytes 0xB2 0x04.
                                                                                                                                                                                                                                                ProtoWriter.WriteFieldHeader(70, WireType.String, dest);
                                                                                                                                                                                                                                                var token56 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                Write(hasValue56, dest);
                                                                                                                                                                                                                                                ProtoWriter.EndSubItem(token56, dest);
                                                                                                                                                                                                                                            } else {
                                                                                                                                                                                                                                                // Fifty-ninth test. Triggered comes after
                                                                                                                                                                                                                                                // TriggeredThisTurn and TriggeredThisGame, so
                                                                                                                                                                                                                                                // objects of those two types were already handled
                                                                                                                                                                                                                                                // and never reach it.
                                                                                                                                                                                                                                                var hasValue57 = component as BravoNor.Engine.Components.Triggered;
                                                                                                                                                                                                                                                if (hasValue57 != null) {
                                                                                                                                                                                                                                                    // Field 71 gives tag 570, bytes 0xBA 0x04.
                                                                                                                                                                                                                                                    ProtoWriter.WriteFieldHeader(71, WireType.String, dest);
                                                                                                                                                                                                                                                    var token57 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                    Write(hasValue57, dest);
                                                                                                                                                                                                                                                    ProtoWriter.EndSubItem(token57, dest);
                                                                                                                                                                                                                                                } else {
                                                                                                                                                                                                                                                    // Sixtieth test, for BoardAbility.
                                                                                                                                                                                                                                                    var hasValue58 = component as BravoNor.Engine.Components.BoardAbility;
                                                                                                                                                                                                                                                    if (hasValue58 != null) {
                                                                                                                                                                                                                                                        // Field 72 gives tag 578, bytes 0xC2 0x04.
                                                                                                                                                                                                                                                        ProtoWriter.WriteFieldHeader(72, WireType.String, dest);
                                                                                                                                                                                                                                                        var token58 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                        Write(hasValue58, dest);
                                                                                                                                                                                                                                                        ProtoWriter.EndSubItem(token58, dest);
                                                                                                                                                                                                                                                    } else {
                                                                                                                                                                                                                                                        // Sixty-first test. A PrimarySuperpower that also
                                                                                                                                                                                                                                                        // cast to Superpower or SuperpowerPoolElement would
                                                                                                                                                                                                                                                        // already have been taken by one of those earlier
                                                                                                                                                                                                                                                        // branches.
                                                                                                                                                                                                                                                        var hasValue59 = component as BravoNor.Engine.Components.PrimarySuperpower;
                                                                                                                                                                                                                                                        if (hasValue59 != null) {
                                                                                                                                                                                                                                                            // Field 73 gives tag 586, bytes 0xCA 0x04.
                                                                                                                                                                                                                                                            ProtoWriter.WriteFieldHeader(73, WireType.String, dest);
                                                                                                                                                                                                                                                            var token59 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                            Write(hasValue59, dest);
                                                                                                                                                                                                                                                            ProtoWriter.EndSubItem(token59, dest);
                                                                                                                                                                                                                                                        } else {
                                                                                                                                                                                                                                                            // Sixty-second test, for RevealPhaseEndTrigger.
                                                                                                                                                                                                                                                            var hasValue60 = component as BravoNor.Engine.Components.RevealPhaseEndTrigger;
                                                                                                                                                                                                                                                            if (hasValue60 != null) {
                                                                                                                                                                                                                                                                // Field 74 gives tag 594, bytes 0xD2 0x04.
                                                                                                                                                                                                                                                                ProtoWriter.WriteFieldHeader(74, WireType.String, dest);
                                                                                                                                                                                                                                                                var token60 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                                Write(hasValue60, dest);
                                                                                                                                                                                                                                                                ProtoWriter.EndSubItem(token60, dest);
                                                                                                                                                                                                                                                            } else {
                                                                                                                                                                                                                                                                // Sixty-third test, for DeckElement.
                                                                                                                                                                                                                                                                var hasValue61 = component as BravoNor.Engine.Components.DeckElement;
                                                                                                                                                                                                                                                                if (hasValue61 != null) {
                                                                                                                                                                                                                                                                    // Field 75 gives tag 602, bytes 0xDA 0x04.
                                                                                                                                                                                                                                                                    ProtoWriter.WriteFieldHeader(75, WireType.String, dest);
                                                                                                                                                                                                                                                                    var token61 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                                    Write(hasValue61, dest);
                                                                                                                                                                                                                                                                    ProtoWriter.EndSubItem(token61, dest);
                                                                                                                                                                                                                                                                } else {
                                                                                                                                                                                                                                                                    // Sixty-fourth test. The fully qualified name
                                                                                                                                                                                                                                                                    // BravoNor.Engine.Components.Environment is what the
                                                                                                                                                                                                                                                                    // cast refers to, so it cannot be confused with any
                                                                                                                                                                                                                                                                    // other type named Environment that the compiler
                                                                                                                                                                                                                                                                    // might resolve.
                                                                                                                                                                                                                                                                    var hasValue62 = component as BravoNor.Engine.Components.Environment;
                                                                                                                                                                                                                                                                    if (hasValue62 != null) {
                                                                                                                                                                                                                                                                        // Field 76 gives tag 610, bytes 0xE2 0x04.
                                                                                                                                                                                                                                                                        ProtoWriter.WriteFieldHeader(76, WireType.String, dest);
                                                                                                                                                                                                                                                                        var token62 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                                        Write(hasValue62, dest);
                                                                                                                                                                                                                                                                        ProtoWriter.EndSubItem(token62, dest);
                                                                                                                                                                                                                                                                    } else {
                                                                                                                                                                                                                                                                        // Sixty-fifth test, for EnterBoardTrigger.
                                                                                                                                                                                                                                                                        var hasValue63 = component as BravoNor.Engine.Components.EnterBoardTrigger;
                                                                                                                                                                                                                                                                        if (hasValue63 != null) {
                                                                                                                                                                                                                                                                            // Field 77 gives tag 618, bytes 0xEA 0x04.
                                                                                                                                                                                                                                                                            ProtoWriter.WriteFieldHeader(77, WireType.String, dest);
                                                                                                                                                                                                                                                                            var token63 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                                            Write(hasValue63, dest);
                                                                                                                                                                                                                                                                            ProtoWriter.EndSubItem(token63, dest);
                                                                                                                                                                                                                                                                        } else {
                                                                                                                                                                                                                                                                            // Sixty-sixth test, for Unusable.
                                                                                                                                                                                                                                                                            var hasValue64 = component as BravoNor.Engine.Components.Unusable;
                                                                                                                                                                                                                                                                            if (hasValue64 != null) {
                                                                                                                                                                                                                                                                                // Field 78 gives tag 626, bytes 0xF2 0x04.
                                                                                                                                                                                                                                                                                ProtoWriter.WriteFieldHeader(78, WireType.String, dest);
                                                                                                                                                                                                                                                                                var token64 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                                                Write(hasValue64, dest);
                                                                                                                                                                                                                                                                                ProtoWriter.EndSubItem(token64, dest);
                                                                                                                                                                                                                                                                            } else {
                                                                                                                                                                                                                                                                                // Sixty-seventh test, reached only when the
                                                                                                                                                                                                                                                                                // DrawCardTrigger cast at 34th has already failed.
                                                                                                                                                                                                                                                                                var hasValue65 = component as BravoNor.Engine.Components.DrawCardFromSubsetTrigger;
                                                                                                                                                                                                                                                                                if (hasValue65 != null) {
                                                                                                                                                                                                                                                                                    // Field 79 gives tag 634, bytes 0xFA 0x04.
                                                                                                                                                                                                                                                                                    ProtoWriter.WriteFieldHeader(79, WireType.String, dest);
                                                                                                                                                                                                                                                                                    var token65 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                                                    Write(hasValue65, dest);
                                                                                                                                                                                                                                                                                    ProtoWriter.EndSubItem(token65, dest);
                                                                                                                                                                                                                                                                                } else {
                                                                                                                                                                                                                                                                                    // Last of the 68 casts. Any new subtype added to the
                                                                                                                                                                                                                                                                                    // chain goes somewhere in this ladder with a field
                                                                                                                                                                                                                                                                                    // number no other branch uses, and above any type it
                                                                                                                                                                                                                                                                                    // derives from.
                                                                                                                                                                                                                                                                                    var hasValue66 = component as BravoNor.Engine.Components.Blocking;
                                                                                                                                                                                                                                                                                    if (hasValue66 != null) {
                                                                                                                                                                                                                                                                                        // Field 80, the largest in the chain, gives tag 642.
                                                                                                                                                                                                                                                                                        // Since 642 = 5 * 128 + 2, the bytes are 0x82 0x05.
                                                                                                                                                                                                                                                                                        ProtoWriter.WriteFieldHeader(80, WireType.String, dest);
                                                                                                                                                                                                                                                                                        var token66 = ProtoWriter.StartSubItem(null, dest);
                                                                                                                                                                                                                                                                                        // For Blocking, as for every type above, the payload
                                                                                                                                                                                                                                                                                        // is whatever this overload writes, framed by the
                                                                                                                                                                                                                                                                                        // length prefix that EndSubItem settles with
                                                                                                                                                                                                                                                                                        // token66.
                                                                                                                                                                                                                                                                                        Write(hasValue66, dest);
                                                                                                                                                                                                                                                                                        ProtoWriter.EndSubItem(token66, dest);
                                                                                                                                                                                                                                                                                    } else {
                                                                                                                                                                                                                                                                                        // Every listed cast has failed. Only an object whose
                                                                                                                                                                                                                                                                                        // runtime type is exactly MarkerComponent passes
                                                                                                                                                                                                                                                                                        // this check silently, and for it this method writes
                                                                                                                                                                                                                                                                                        // no bytes at all. A null component also ends up
                                                                                                                                                                                                                                                                                        // here, and calling GetType on it throws
                                                                                                                                                                                                                                                                                        // NullReferenceException before the comparison is
                                                                                                                                                                                                                                                                                        // made.
                                                                                                                                                                                                                                                                                        if (component.GetType() != typeof(BravoNor.Engine.Components.MarkerComponent)) {
                                                                                                                                                                                                                                                                                            // Any other runtime type, such as a subclass not
                                                                                                                                                                                                                                                                                            // covered above, goes to
                                                                                                                                                                                                                                                                                            // TypeModel.ThrowUnexpectedSubtype with the expected
                                                                                                                                                                                                                                                                                            // base type and the actual type. That call raises an
                                                                                                                                                                                                                                                                                            // error instead of writing an unlabelled body. No
                                                                                                                                                                                                                                                                                            // header or sub-item was started on this path, so
                                                                                                                                                                                                                                                                                            // dest has received nothing from this method when it
                                                                                                                                                                                                                                                                                            // fails.
                                                                                                                                                                                                                                                                                            TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.MarkerComponent), component.GetType());
                                                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                }
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                }
                                                                                                                                                                                                            }
                                                                                                                                                                                                        }
                                                                                                                                                                                                    }
                                                                                                                                                                                                }
                                                                                                                                                                                            }
                                                                                                                                                                                        }
                                                                                                                                                                                    }
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
