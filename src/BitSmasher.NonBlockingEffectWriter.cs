public sealed partial class BitSmasher : ProtoBuf.Meta.TypeModel {

    /// <summary>
    /// Encodes one NonBlockingEffect by its runtime type. The type is tested against a fixed list,
    /// top to bottom. The first match writes a single length-delimited field whose number
    /// identifies the subtype, with the subtype's own fields nested inside. Each match returns at
    /// once, so at most one field is written per call. If a listed type derived from a type listed
    /// above it, the earlier check would claim it. A null effect fails every test and then throws
    /// NullReferenceException at the GetType call near the end.
    /// </summary>
    private static void Write(BravoNor.Engine.NonBlockingEffect effect, ProtoBuf.ProtoWriter writer) {
        // The as-cast runs before the is-test, so whenever the branch below is entered this local
        // is non-null. When the test fails the local is null and never read. Its static type
        // decides which Write overload the call inside the branch binds to.
        BravoNor.Engine.Effects.PrepopulateCardPoolEffect objA = effect as BravoNor.Engine.Effects.PrepopulateCardPoolEffect;
        // Matches PrepopulateCardPoolEffect and any class derived from it, since is-tests accept
        // subclasses as well as the exact type.
        if (effect is BravoNor.Engine.Effects.PrepopulateCardPoolEffect) {
            // Field 1 with WireType.String gives the tag (1 << 3) | 2 = 10, written as the single
            // byte 0x0A. The header must come before StartSubItem, because the sub-item's length
            // prefix goes right after this tag.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            // Opens a nested length-delimited block and returns a token recording where it began.
            // No instance object is handed over here, only the writer.
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            // Binds to the PrepopulateCardPoolEffect overload rather than back to this method,
            // because objA's static type is the subtype. That overload writes the subtype's own
            // fields inside the open block.
            Write(objA, writer);
            // Closes the block opened by token s and settles its length. For example, if the
            // nested write produced 3 bytes, the output for this branch is 0x0A, 0x03 and then
            // those 3 bytes. Tokens must be closed in reverse order of opening. If the nested
            // Write throws, this line is skipped and the writer is left inside an open sub-item.
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            // Returning stops the scan, so an effect that would also satisfy a later check is
            // still encoded only once, under field 1.
            return;
        }
        // AttackInLaneEffect is assigned field 2, with tag (2 << 3) | 2 = 18, written as the byte
        // 0x12.
        BravoNor.Engine.Effects.AttackInLaneEffect objB = effect as BravoNor.Engine.Effects.AttackInLaneEffect;
        if (effect is BravoNor.Engine.Effects.AttackInLaneEffect) {
            // WireType.String is the length-delimited wire type, value 2, which protobuf uses for
            // embedded messages. Every branch uses it, so each subtype appears on the wire as a
            // nested message.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            // s is declared inside the if block, so every branch has its own token variable and a
            // token cannot reach another branch's EndSubItem.
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objB, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // BuffEffect is assigned field 3, with tag (3 << 3) | 2 = 26, written as the byte 0x1A.
        BravoNor.Engine.Effects.BuffEffect objC = effect as BravoNor.Engine.Effects.BuffEffect;
        if (effect is BravoNor.Engine.Effects.BuffEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objC, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // ChargeBlockMeterEffect is assigned field 5, with tag 42, written as 0x2A. The numbering
        // steps from 3 to 5 here, and no branch in this method writes field 4.
        BravoNor.Engine.Effects.ChargeBlockMeterEffect objD = effect as BravoNor.Engine.Effects.ChargeBlockMeterEffect;
        if (effect is BravoNor.Engine.Effects.ChargeBlockMeterEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objD, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // CheckDeathEffect is assigned field 6, with tag (6 << 3) | 2 = 50, written as 0x32.
        BravoNor.Engine.Effects.CheckDeathEffect objE = effect as BravoNor.Engine.Effects.CheckDeathEffect;
        if (effect is BravoNor.Engine.Effects.CheckDeathEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objE, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // CheckFrenzyEffect is assigned field 7, with tag 58, written as 0x3A.
        BravoNor.Engine.Effects.CheckFrenzyEffect objF = effect as BravoNor.Engine.Effects.CheckFrenzyEffect;
        if (effect is BravoNor.Engine.Effects.CheckFrenzyEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objF, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // CheckSuperBlockEffect is assigned field 8, with tag 66, written as 0x42.
        BravoNor.Engine.Effects.CheckSuperBlockEffect objG = effect as BravoNor.Engine.Effects.CheckSuperBlockEffect;
        if (effect is BravoNor.Engine.Effects.CheckSuperBlockEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objG, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // An is-test against a closed generic type matches PhaseEffect<ChooseTargetPhaseEndRecord>
        // and classes derived from it, but not PhaseEffect with any other record argument. Each
        // record argument therefore needs its own branch and field number. This one is field 9,
        // with tag 74, written as 0x4A.
        BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseEndRecord> objH = effect as BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseEndRecord>;
        if (effect is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseEndRecord>) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            // Binds to the Write overload for this exact closed generic type, so each PhaseEffect
            // variant is encoded by its own overload.
            Write(objH, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // The start-record PhaseEffect is a distinct closed type from the end-record one just
        // above. It gets its own field, 10, with tag 82, written as 0x52.
        BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseStartRecord> objI = effect as BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseStartRecord>;
        if (effect is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ChooseTargetPhaseStartRecord>) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objI, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // CombatPhaseEndEffect is assigned field 11, with tag (11 << 3) | 2 = 90, written as 0x5A.
        BravoNor.Engine.Effects.CombatPhaseEndEffect objJ = effect as BravoNor.Engine.Effects.CombatPhaseEndEffect;
        if (effect is BravoNor.Engine.Effects.CombatPhaseEndEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objJ, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // CombatPhasePreStartEffect is assigned field 12, with tag 98, written as 0x62.
        BravoNor.Engine.Effects.CombatPhasePreStartEffect objK = effect as BravoNor.Engine.Effects.CombatPhasePreStartEffect;
        if (effect is BravoNor.Engine.Effects.CombatPhasePreStartEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objK, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // CombatPhaseStartEffect is assigned field 13, with tag 106, written as 0x6A.
        BravoNor.Engine.Effects.CombatPhaseStartEffect objL = effect as BravoNor.Engine.Effects.CombatPhaseStartEffect;
        if (effect is BravoNor.Engine.Effects.CombatPhaseStartEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objL, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // CreateCardEffect is assigned field 14, with tag 114, written as 0x72.
        BravoNor.Engine.Effects.CreateCardEffect objM = effect as BravoNor.Engine.Effects.CreateCardEffect;
        if (effect is BravoNor.Engine.Effects.CreateCardEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objM, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // Field 15 is the last number whose tag fits in one byte: (15 << 3) | 2 = 122, written as
        // 0x7A. A varint byte holds only 7 bits of value, so from field 16 on every tag in this
        // method takes two bytes.
        BravoNor.Engine.Effects.CreateCardFromSubsetEffect objN = effect as BravoNor.Engine.Effects.CreateCardFromSubsetEffect;
        if (effect is BravoNor.Engine.Effects.CreateCardFromSubsetEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objN, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // For field 16 the tag is (16 << 3) | 2 = 130, which is above 127. Its varint form is 0x82
        // 0x01: the low seven bits, 2, with the continuation bit set, then 130 >> 7 = 1.
        BravoNor.Engine.Effects.CreateCardInDeckEffect objO = effect as BravoNor.Engine.Effects.CreateCardInDeckEffect;
        if (effect is BravoNor.Engine.Effects.CreateCardInDeckEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objO, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // CreatedCardEffect is tested as its own type after the CreateCard variants. It is
        // assigned field 17, with tag 138, written as 0x8A 0x01.
        BravoNor.Engine.Effects.CreatedCardEffect objP = effect as BravoNor.Engine.Effects.CreatedCardEffect;
        if (effect is BravoNor.Engine.Effects.CreatedCardEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objP, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DamageEffect is assigned field 18, with tag (18 << 3) | 2 = 146, written as 0x92 0x01.
        BravoNor.Engine.Effects.DamageEffect objQ = effect as BravoNor.Engine.Effects.DamageEffect;
        if (effect is BravoNor.Engine.Effects.DamageEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objQ, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DeathByDeckEffect is assigned field 19, with tag 154, written as 0x9A 0x01.
        BravoNor.Engine.Effects.DeathByDeckEffect objR = effect as BravoNor.Engine.Effects.DeathByDeckEffect;
        if (effect is BravoNor.Engine.Effects.DeathByDeckEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objR, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DestroyCardEffect is assigned field 20, with tag 162, written as 0xA2 0x01.
        BravoNor.Engine.Effects.DestroyCardEffect objS = effect as BravoNor.Engine.Effects.DestroyCardEffect;
        if (effect is BravoNor.Engine.Effects.DestroyCardEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objS, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DiscardFromDeckEffect is assigned field 21, with tag 170, written as 0xAA 0x01.
        BravoNor.Engine.Effects.DiscardFromDeckEffect objT = effect as BravoNor.Engine.Effects.DiscardFromDeckEffect;
        if (effect is BravoNor.Engine.Effects.DiscardFromDeckEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objT, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DiscardFromPlayEffect is assigned field 22, with tag 178, written as 0xB2 0x01.
        BravoNor.Engine.Effects.DiscardFromPlayEffect objU = effect as BravoNor.Engine.Effects.DiscardFromPlayEffect;
        if (effect is BravoNor.Engine.Effects.DiscardFromPlayEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objU, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DiscardSuperpowerCardEffect is assigned field 23, with tag 186, written as 0xBA 0x01.
        BravoNor.Engine.Effects.DiscardSuperpowerCardEffect objV = effect as BravoNor.Engine.Effects.DiscardSuperpowerCardEffect;
        if (effect is BravoNor.Engine.Effects.DiscardSuperpowerCardEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objV, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DrawCardAbilityEffect is tested before DrawCardEffect. The order matters only if one of
        // these types derives from the other, since the first passing test wins. This one is field
        // 24, with tag 194, written as 0xC2 0x01.
        BravoNor.Engine.Effects.DrawCardAbilityEffect objW = effect as BravoNor.Engine.Effects.DrawCardAbilityEffect;
        if (effect is BravoNor.Engine.Effects.DrawCardAbilityEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objW, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DrawCardEffect is assigned field 25, with tag 202, written as 0xCA 0x01.
        BravoNor.Engine.Effects.DrawCardEffect objX = effect as BravoNor.Engine.Effects.DrawCardEffect;
        if (effect is BravoNor.Engine.Effects.DrawCardEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objX, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DrawCardFromSubsetAbilityEffect is assigned field 26, with tag 210, written as 0xD2
        // 0x01.
        BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect objY = effect as BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect;
        if (effect is BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objY, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DrawCardFromSubsetEffect is assigned field 27, with tag 218, written as 0xDA 0x01.
        BravoNor.Engine.Effects.DrawCardFromSubsetEffect objZ = effect as BravoNor.Engine.Effects.DrawCardFromSubsetEffect;
        if (effect is BravoNor.Engine.Effects.DrawCardFromSubsetEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objZ, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // DrawCardFromSuperpowerPoolEffect is assigned field 28, with tag 226, written as 0xE2
        // 0x01.
        BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect obja = effect as BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect;
        if (effect is BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obja, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // EndMulliganEffect is assigned field 29, with tag 234, written as 0xEA 0x01.
        BravoNor.Engine.Effects.EndMulliganEffect objb = effect as BravoNor.Engine.Effects.EndMulliganEffect;
        if (effect is BravoNor.Engine.Effects.EndMulliganEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objb, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // ExtraAttackEffect is assigned field 30, with tag (30 << 3) | 2 = 242, written as 0xF2
        // 0x01.
        BravoNor.Engine.Effects.ExtraAttackEffect objc = effect as BravoNor.Engine.Effects.ExtraAttackEffect;
        if (effect is BravoNor.Engine.Effects.ExtraAttackEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objc, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // GrantAbilityEffect is assigned field 31, with tag 250, written as 0xFA 0x01. This is the
        // largest tag in this method whose second byte is 0x01.
        BravoNor.Engine.Effects.GrantAbilityEffect objd = effect as BravoNor.Engine.Effects.GrantAbilityEffect;
        if (effect is BravoNor.Engine.Effects.GrantAbilityEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(31, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objd, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // GainSunEffect is assigned field 32, with tag 258. The low seven bits are 2, which with
        // the continuation bit gives 0x82. Then 258 >> 7 = 2 gives 0x02.
        BravoNor.Engine.Effects.GainSunEffect obje = effect as BravoNor.Engine.Effects.GainSunEffect;
        if (effect is BravoNor.Engine.Effects.GainSunEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(32, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obje, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // HealEffect is assigned field 33, with tag 266, written as 0x8A 0x02.
        BravoNor.Engine.Effects.HealEffect objf = effect as BravoNor.Engine.Effects.HealEffect;
        if (effect is BravoNor.Engine.Effects.HealEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(33, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objf, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // KeepSuperblockCardEffect is assigned field 34, with tag 274, written as 0x92 0x02.
        BravoNor.Engine.Effects.KeepSuperblockCardEffect objg = effect as BravoNor.Engine.Effects.KeepSuperblockCardEffect;
        if (effect is BravoNor.Engine.Effects.KeepSuperblockCardEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(34, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objg, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // LaneCombatEndEffect is assigned field 35, with tag 282, written as 0x9A 0x02.
        BravoNor.Engine.Effects.LaneCombatEndEffect objh = effect as BravoNor.Engine.Effects.LaneCombatEndEffect;
        if (effect is BravoNor.Engine.Effects.LaneCombatEndEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(35, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objh, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // LaneCombatPreStartEffect is assigned field 36, with tag 290, written as 0xA2 0x02.
        BravoNor.Engine.Effects.LaneCombatPreStartEffect obji = effect as BravoNor.Engine.Effects.LaneCombatPreStartEffect;
        if (effect is BravoNor.Engine.Effects.LaneCombatPreStartEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(36, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obji, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // LaneCombatStartEffect is assigned field 37, with tag 298, written as 0xAA 0x02.
        BravoNor.Engine.Effects.LaneCombatStartEffect objj = effect as BravoNor.Engine.Effects.LaneCombatStartEffect;
        if (effect is BravoNor.Engine.Effects.LaneCombatStartEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(37, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objj, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // MarkInitialDrawEffect is assigned field 38, with tag 306, written as 0xB2 0x02.
        BravoNor.Engine.Effects.MarkInitialDrawEffect objk = effect as BravoNor.Engine.Effects.MarkInitialDrawEffect;
        if (effect is BravoNor.Engine.Effects.MarkInitialDrawEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(38, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objk, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // ModifySunCostEffect is assigned field 39, with tag 314, written as 0xBA 0x02.
        BravoNor.Engine.Effects.ModifySunCostEffect objl = effect as BravoNor.Engine.Effects.ModifySunCostEffect;
        if (effect is BravoNor.Engine.Effects.ModifySunCostEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(39, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objl, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // MoveCardToLanesEffect is assigned field 40, with tag (40 << 3) | 2 = 322, written as
        // 0xC2 0x02.
        BravoNor.Engine.Effects.MoveCardToLanesEffect objm = effect as BravoNor.Engine.Effects.MoveCardToLanesEffect;
        if (effect is BravoNor.Engine.Effects.MoveCardToLanesEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(40, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objm, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // MoveToDiscardPileEffect is assigned field 41, with tag 330, written as 0xCA 0x02.
        BravoNor.Engine.Effects.MoveToDiscardPileEffect objn = effect as BravoNor.Engine.Effects.MoveToDiscardPileEffect;
        if (effect is BravoNor.Engine.Effects.MoveToDiscardPileEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(41, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objn, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // MulliganEffect is assigned field 42, with tag 338, written as 0xD2 0x02.
        BravoNor.Engine.Effects.MulliganEffect objo = effect as BravoNor.Engine.Effects.MulliganEffect;
        if (effect is BravoNor.Engine.Effects.MulliganEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(42, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objo, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // MulliganPhaseEndEffect is assigned field 43, with tag 346, written as 0xDA 0x02.
        BravoNor.Engine.Effects.MulliganPhaseEndEffect objp = effect as BravoNor.Engine.Effects.MulliganPhaseEndEffect;
        if (effect is BravoNor.Engine.Effects.MulliganPhaseEndEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(43, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objp, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // MulliganPhaseStartEffect is assigned field 44, with tag 354, written as 0xE2 0x02.
        BravoNor.Engine.Effects.MulliganPhaseStartEffect objq = effect as BravoNor.Engine.Effects.MulliganPhaseStartEffect;
        if (effect is BravoNor.Engine.Effects.MulliganPhaseStartEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(44, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objq, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // Another closed PhaseEffect, with the PlantMainPhaseStartRecord argument. It is assigned
        // field 45, with tag 362, written as 0xEA 0x02.
        BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlantMainPhaseStartRecord> objr = effect as BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlantMainPhaseStartRecord>;
        if (effect is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlantMainPhaseStartRecord>) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(45, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objr, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // PlayCardEffect is assigned field 46, with tag 370, written as 0xF2 0x02.
        BravoNor.Engine.Effects.PlayCardEffect objs = effect as BravoNor.Engine.Effects.PlayCardEffect;
        if (effect is BravoNor.Engine.Effects.PlayCardEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(46, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objs, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // PhaseEffect with the PlayerPhaseEndRecord argument is assigned field 47, with tag 378,
        // written as 0xFA 0x02.
        BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlayerPhaseEndRecord> objt = effect as BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlayerPhaseEndRecord>;
        if (effect is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.PlayerPhaseEndRecord>) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(47, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objt, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // GenericMessageEffect is assigned field 48, with tag 386. The low seven bits are 2,
        // giving 0x82, and 386 >> 7 = 3, giving 0x03.
        BravoNor.Engine.Effects.GenericMessageEffect obju = effect as BravoNor.Engine.Effects.GenericMessageEffect;
        if (effect is BravoNor.Engine.Effects.GenericMessageEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(48, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obju, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // SuperblockPhaseEndEffect is assigned field 49, with tag 394, written as 0x8A 0x03.
        BravoNor.Engine.Effects.SuperblockPhaseEndEffect objv = effect as BravoNor.Engine.Effects.SuperblockPhaseEndEffect;
        if (effect is BravoNor.Engine.Effects.SuperblockPhaseEndEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(49, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objv, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // SuperblockPhaseStartEffect is assigned field 50, with tag 402, written as 0x92 0x03.
        BravoNor.Engine.Effects.SuperblockPhaseStartEffect objw = effect as BravoNor.Engine.Effects.SuperblockPhaseStartEffect;
        if (effect is BravoNor.Engine.Effects.SuperblockPhaseStartEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(50, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objw, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // TriggeredAbilityEndEffect is assigned field 51, with tag 410, written as 0x9A 0x03. Its
        // start counterpart is field 72 further down, because field numbers rise with the order of
        // the checks rather than pairing related types.
        BravoNor.Engine.Effects.TriggeredAbilityEndEffect objx = effect as BravoNor.Engine.Effects.TriggeredAbilityEndEffect;
        if (effect is BravoNor.Engine.Effects.TriggeredAbilityEndEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(51, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objx, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // PhaseEffect with the ZombieMainPhaseStartRecord argument is assigned field 52, with tag
        // 418, written as 0xA2 0x03.
        BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieMainPhaseStartRecord> objy = effect as BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieMainPhaseStartRecord>;
        if (effect is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieMainPhaseStartRecord>) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(52, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objy, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // PlaySuperblockCardEffect is assigned field 53, with tag 426, written as 0xAA 0x03.
        BravoNor.Engine.Effects.PlaySuperblockCardEffect objz = effect as BravoNor.Engine.Effects.PlaySuperblockCardEffect;
        if (effect is BravoNor.Engine.Effects.PlaySuperblockCardEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(53, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(objz, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // RedirectAbilityStartEffect is assigned field 54, with tag 434, written as 0xB2 0x03.
        BravoNor.Engine.Effects.RedirectAbilityStartEffect obj0 = effect as BravoNor.Engine.Effects.RedirectAbilityStartEffect;
        if (effect is BravoNor.Engine.Effects.RedirectAbilityStartEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(54, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj0, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // RemoveGrantAbilityEffect is assigned field 55, with tag 442, written as 0xBA 0x03.
        BravoNor.Engine.Effects.RemoveGrantAbilityEffect obj1 = effect as BravoNor.Engine.Effects.RemoveGrantAbilityEffect;
        if (effect is BravoNor.Engine.Effects.RemoveGrantAbilityEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(55, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj1, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // RemoveModifySunCostEffect is assigned field 56, with tag 450, written as 0xC2 0x03.
        BravoNor.Engine.Effects.RemoveModifySunCostEffect obj2 = effect as BravoNor.Engine.Effects.RemoveModifySunCostEffect;
        if (effect is BravoNor.Engine.Effects.RemoveModifySunCostEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(56, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj2, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // ResetLaneCombatHistoryEffect is assigned field 57, with tag 458, written as 0xCA 0x03.
        BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect obj3 = effect as BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect;
        if (effect is BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(57, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj3, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // ReturnToHandFromPlayEffect is assigned field 58, with tag 466, written as 0xD2 0x03.
        BravoNor.Engine.Effects.ReturnToHandFromPlayEffect obj4 = effect as BravoNor.Engine.Effects.ReturnToHandFromPlayEffect;
        if (effect is BravoNor.Engine.Effects.ReturnToHandFromPlayEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(58, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj4, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // ShuffleGravestonesEffect is assigned field 59, with tag 474, written as 0xDA 0x03.
        BravoNor.Engine.Effects.ShuffleGravestonesEffect obj5 = effect as BravoNor.Engine.Effects.ShuffleGravestonesEffect;
        if (effect is BravoNor.Engine.Effects.ShuffleGravestonesEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(59, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj5, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // RemoveBuffEffect is assigned field 60, with tag (60 << 3) | 2 = 482, written as 0xE2
        // 0x03.
        BravoNor.Engine.Effects.RemoveBuffEffect obj6 = effect as BravoNor.Engine.Effects.RemoveBuffEffect;
        if (effect is BravoNor.Engine.Effects.RemoveBuffEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(60, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj6, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // ReturnCardToPlayersDeckEffect is assigned field 61, with tag 490, written as 0xEA 0x03.
        BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect obj7 = effect as BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect;
        if (effect is BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(61, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj7, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // RevealEffect is assigned field 62, with tag 498, written as 0xF2 0x03.
        BravoNor.Engine.Effects.RevealEffect obj8 = effect as BravoNor.Engine.Effects.RevealEffect;
        if (effect is BravoNor.Engine.Effects.RevealEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(62, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj8, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // PhaseEffect with the RevealPhaseEndRecord argument is assigned field 63, with tag 506,
        // written as 0xFA 0x03.
        BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.RevealPhaseEndRecord> obj9 = effect as BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.RevealPhaseEndRecord>;
        if (effect is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.RevealPhaseEndRecord>) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(63, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj9, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // RevealPhaseStartEffect is tested as a plain type, while its end counterpart above is a
        // closed PhaseEffect. It is assigned field 64, with tag 514: 0x82, then 514 >> 7 = 4 gives
        // 0x04.
        BravoNor.Engine.Effects.RevealPhaseStartEffect obj10 = effect as BravoNor.Engine.Effects.RevealPhaseStartEffect;
        if (effect is BravoNor.Engine.Effects.RevealPhaseStartEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(64, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj10, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // SelectTargetEffect is assigned field 65, with tag 522, written as 0x8A 0x04.
        BravoNor.Engine.Effects.SelectTargetEffect obj11 = effect as BravoNor.Engine.Effects.SelectTargetEffect;
        if (effect is BravoNor.Engine.Effects.SelectTargetEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(65, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj11, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // ShuffleCardPoolEffect is assigned field 66, with tag 530, written as 0x92 0x04.
        BravoNor.Engine.Effects.ShuffleCardPoolEffect obj12 = effect as BravoNor.Engine.Effects.ShuffleCardPoolEffect;
        if (effect is BravoNor.Engine.Effects.ShuffleCardPoolEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(66, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj12, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // SlowEffect is assigned field 67, with tag 538, written as 0x9A 0x04.
        BravoNor.Engine.Effects.SlowEffect obj13 = effect as BravoNor.Engine.Effects.SlowEffect;
        if (effect is BravoNor.Engine.Effects.SlowEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(67, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj13, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // StartGameEffect is assigned field 68, with tag 546, written as 0xA2 0x04.
        BravoNor.Engine.Effects.StartGameEffect obj14 = effect as BravoNor.Engine.Effects.StartGameEffect;
        if (effect is BravoNor.Engine.Effects.StartGameEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(68, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj14, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // PhaseEffect with the ZombieSurprisePhaseStartRecord argument is assigned field 69, with
        // tag 554, written as 0xAA 0x04.
        BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieSurprisePhaseStartRecord> obj15 = effect as BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieSurprisePhaseStartRecord>;
        if (effect is BravoNor.Engine.Effects.PhaseEffect<BravoNor.Engine.Records.ZombieSurprisePhaseStartRecord>) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(69, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj15, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // TransformedCardEffect is assigned field 70, with tag 562, written as 0xB2 0x04.
        BravoNor.Engine.Effects.TransformedCardEffect obj16 = effect as BravoNor.Engine.Effects.TransformedCardEffect;
        if (effect is BravoNor.Engine.Effects.TransformedCardEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(70, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj16, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // TransformIntoCardFromSubsetEffect is assigned field 71, with tag 570, written as 0xBA
        // 0x04.
        BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect obj17 = effect as BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect;
        if (effect is BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(71, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj17, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // TriggeredAbilityStartEffect is assigned field 72, with tag 578, written as 0xC2 0x04.
        BravoNor.Engine.Effects.TriggeredAbilityStartEffect obj18 = effect as BravoNor.Engine.Effects.TriggeredAbilityStartEffect;
        if (effect is BravoNor.Engine.Effects.TriggeredAbilityStartEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(72, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj18, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // TurnEndEffect is assigned field 73, with tag 586, written as 0xCA 0x04.
        BravoNor.Engine.Effects.TurnEndEffect obj19 = effect as BravoNor.Engine.Effects.TurnEndEffect;
        if (effect is BravoNor.Engine.Effects.TurnEndEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(73, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj19, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // TurnIntoGravestoneEffect is assigned field 74, with tag 594, written as 0xD2 0x04.
        BravoNor.Engine.Effects.TurnIntoGravestoneEffect obj20 = effect as BravoNor.Engine.Effects.TurnIntoGravestoneEffect;
        if (effect is BravoNor.Engine.Effects.TurnIntoGravestoneEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(74, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj20, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // TurnStartCompleteEffect is tested before TurnStartEffect, so if it derived from
        // TurnStartEffect it would still land here. It is assigned field 75, with tag 602, written
        // as 0xDA 0x04.
        BravoNor.Engine.Effects.TurnStartCompleteEffect obj21 = effect as BravoNor.Engine.Effects.TurnStartCompleteEffect;
        if (effect is BravoNor.Engine.Effects.TurnStartCompleteEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(75, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj21, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // TurnStartEffect is assigned field 76, with tag 610, written as 0xE2 0x04.
        BravoNor.Engine.Effects.TurnStartEffect obj22 = effect as BravoNor.Engine.Effects.TurnStartEffect;
        if (effect is BravoNor.Engine.Effects.TurnStartEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(76, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj22, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // UnslowEffect is assigned field 77, with tag 618, written as 0xEA 0x04.
        BravoNor.Engine.Effects.UnslowEffect obj23 = effect as BravoNor.Engine.Effects.UnslowEffect;
        if (effect is BravoNor.Engine.Effects.UnslowEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(77, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj23, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // FrenzyEffect is assigned field 78, with tag 626, written as 0xF2 0x04.
        BravoNor.Engine.Effects.FrenzyEffect obj24 = effect as BravoNor.Engine.Effects.FrenzyEffect;
        if (effect is BravoNor.Engine.Effects.FrenzyEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(78, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj24, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // StateCheckEffect is assigned field 79, with tag 634, written as 0xFA 0x04.
        BravoNor.Engine.Effects.StateCheckEffect obj25 = effect as BravoNor.Engine.Effects.StateCheckEffect;
        if (effect is BravoNor.Engine.Effects.StateCheckEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(79, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj25, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // SetStatEffect is the last listed subtype and takes the highest number, field 80. Its tag
        // is (80 << 3) | 2 = 642: the low seven bits are 2, giving 0x82, and 642 >> 7 = 5, giving
        // 0x05.
        BravoNor.Engine.Effects.SetStatEffect obj26 = effect as BravoNor.Engine.Effects.SetStatEffect;
        if (effect is BravoNor.Engine.Effects.SetStatEffect) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(80, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken s = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(obj26, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(s, writer);
            return;
        }
        // Reached only when no test above matched. If the runtime type is exactly
        // NonBlockingEffect, nothing is written and the method returns, so the enclosing message
        // gets no subtype field at all. Any other runtime type goes to ThrowUnexpectedSubtype. A
        // null effect also arrives here and throws NullReferenceException on GetType.
        if (effect.GetType() != typeof(BravoNor.Engine.NonBlockingEffect)) {
            // Passes the declared base type and the actual type, so protobuf-net can report which
            // subtype had no branch above. A new NonBlockingEffect subtype needs its own branch
            // with an unused field number, or encoding an instance of it ends at this call.
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.NonBlockingEffect), effect.GetType());
        }
    }

}
