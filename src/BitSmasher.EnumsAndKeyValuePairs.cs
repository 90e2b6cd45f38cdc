/*
 * Serializes and deserializes enum values and KeyValuePair entries for a protobuf-net TypeModel.
 * Each enum is written as field 1 holding a varint chosen by an explicit switch. It is read back
 * from a bare varint through the reverse switch, which throws on any unlisted number. Each pair is
 * a small message with the key in field 1 and the value in field 2, and nested objects and
 * dictionary entries become length-delimited sub-items bracketed by StartSubItem and EndSubItem.
 * Readers loop over field headers, skip unknown fields and start from the values passed in, so
 * fields missing from the stream keep those values. GetKeyImpl looks a Type up in knownTypes.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class BitSmasher : TypeModel
{
    /// <summary>
    /// The wire number for each QuestType comes from this switch, not from the enum's own
    /// underlying value, so reordering or renumbering the enum does not change the stream as long
    /// as these cases stay as they are.
    /// </summary>
    private static void Write(BravoNor.Engine.Data.QuestType value, ProtoWriter dest)
    {
        // Field 1 with wire type Variant gives the tag byte (1 << 3) | 0 = 0x08. For example,
        // QuestType.Linear is written as the two bytes 0x08 0x02.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // Values must be matched one by one, because a QuestType cast from an integer outside the
        // five named members reaches the default branch instead of being written.
        switch (value)
        {
            case BravoNor.Engine.Data.QuestType.Unknown:
                ProtoWriter.WriteInt32((int)0, dest);
                break;
            case BravoNor.Engine.Data.QuestType.Random:
                ProtoWriter.WriteInt32((int)1, dest);
                break;
            case BravoNor.Engine.Data.QuestType.Linear:
                ProtoWriter.WriteInt32((int)2, dest);
                break;
            case BravoNor.Engine.Data.QuestType.FeatureUnlock:
                ProtoWriter.WriteInt32((int)3, dest);
                break;
            case BravoNor.Engine.Data.QuestType.Hero:
                ProtoWriter.WriteInt32((int)4, dest);
                break;
            // An unnamed value throws here, so nothing but the header has been written for this
            // value when the exception leaves the writer.
            default:
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Unlike Write, this reads no field header: the caller must already have consumed the tag and
    /// left the reader positioned at the varint. The incoming value is overwritten on every
    /// successful path.
    /// </summary>
    private static BravoNor.Engine.Data.QuestType Read(BravoNor.Engine.Data.QuestType value, ProtoReader source)
    {
        // A raw value of 3 maps to FeatureUnlock, the reverse of the writer's case for that
        // member, so the two switches must be kept in step.
        int raw = source.ReadInt32();
        switch (raw)
        {
            case 0:
                value = BravoNor.Engine.Data.QuestType.Unknown;
                break;
            case 1:
                value = BravoNor.Engine.Data.QuestType.Random;
                break;
            case 2:
                value = BravoNor.Engine.Data.QuestType.Linear;
                break;
            case 3:
                value = BravoNor.Engine.Data.QuestType.FeatureUnlock;
                break;
            case 4:
                value = BravoNor.Engine.Data.QuestType.Hero;
                break;
            // An unknown number such as 7 throws rather than falling back to Unknown, so a stream
            // from a writer with more QuestType members fails here.
            default:
                source.ThrowEnumException(typeof(BravoNor.Engine.Data.QuestType), raw);
                break;
        }
        return value;
    }

    /// <summary>
    /// ProgressionState uses the same scheme as QuestType, with its five states mapped to 0 through
    /// 4 in the order listed. For example, Progressed is written as 4 even though it follows
    /// Complete.
    /// </summary>
    private static void Write(BravoNor.Engine.Data.QuestProgression.ProgressionState value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case BravoNor.Engine.Data.QuestProgression.ProgressionState.New:
                ProtoWriter.WriteInt32((int)0, dest);
                break;
            case BravoNor.Engine.Data.QuestProgression.ProgressionState.InProgress:
                ProtoWriter.WriteInt32((int)1, dest);
                break;
            case BravoNor.Engine.Data.QuestProgression.ProgressionState.PendingTurnIn:
                ProtoWriter.WriteInt32((int)2, dest);
                break;
            case BravoNor.Engine.Data.QuestProgression.ProgressionState.Complete:
                ProtoWriter.WriteInt32((int)3, dest);
                break;
            case BravoNor.Engine.Data.QuestProgression.ProgressionState.Progressed:
                ProtoWriter.WriteInt32((int)4, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// This expects the tag to have been read already, like the QuestType reader. A raw value of 2
    /// yields PendingTurnIn.
    /// </summary>
    private static BravoNor.Engine.Data.QuestProgression.ProgressionState Read(BravoNor.Engine.Data.QuestProgression.ProgressionState value, ProtoReader source)
    {
        int raw = source.ReadInt32();
        switch (raw)
        {
            case 0:
                value = BravoNor.Engine.Data.QuestProgression.ProgressionState.New;
                break;
            case 1:
                value = BravoNor.Engine.Data.QuestProgression.ProgressionState.InProgress;
                break;
            case 2:
                value = BravoNor.Engine.Data.QuestProgression.ProgressionState.PendingTurnIn;
                break;
            case 3:
                value = BravoNor.Engine.Data.QuestProgression.ProgressionState.Complete;
                break;
            case 4:
                value = BravoNor.Engine.Data.QuestProgression.ProgressionState.Progressed;
                break;
            // Any raw number outside 0 to 4 throws instead of producing a ProgressionState.
            default:
                source.ThrowEnumException(typeof(BravoNor.Engine.Data.QuestProgression.ProgressionState), raw);
                break;
        }
        return value;
    }

    /// <summary>
    /// The pair is laid out as field 1 for the string key and field 2 for the ProductSummary. A
    /// null key or null summary simply leaves its field out, so either side may be absent from the
    /// stream.
    /// </summary>
    private static void Write(KeyValuePair<string, BravoNor.Engine.Data.ProductSummary> value, ProtoWriter dest)
    {
        string key = value.Key;
        if (key != null)
        {
            // The tag for field 1 with wire type String is (1 << 3) | 2 = 0x0A, followed by the
            // length-prefixed UTF-8 text.
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString((string)key, dest);
        }
        BravoNor.Engine.Data.ProductSummary summary = value.Value;
        if (summary != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            // StartSubItem reserves room for the length prefix of field 2 and returns a token.
            // EndSubItem must receive that same token after the nested Write, or the prefix and
            // writer state are left unbalanced.
            SubItemToken token = ProtoWriter.StartSubItem((object)summary, dest);
            Write(summary, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reading starts from the incoming key and value, so a field missing from the stream, such as
    /// a key that was null when written, keeps whatever the caller passed in.
    /// </summary>
    private static KeyValuePair<string, BravoNor.Engine.Data.ProductSummary> Read(KeyValuePair<string, BravoNor.Engine.Data.ProductSummary> value, ProtoReader source)
    {
        string key = value.Key;
        BravoNor.Engine.Data.ProductSummary summary = value.Value;
        int num;
        // ReadFieldHeader returns 0 at the end of the current sub-message, which ends the loop.
        // Fields may arrive in any order and may repeat, and a later occurrence wins.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    string text = source.ReadString();
                    // A null result from ReadString leaves the previous key in place rather than
                    // clearing it.
                    if (text != null)
                    {
                        key = text;
                    }
                    break;
                case 2:
                    {
                        // The summary read so far is passed into the nested Read so that a
                        // repeated field 2 can merge into the same object instead of starting
                        // over.
                        BravoNor.Engine.Data.ProductSummary existing = summary;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        BravoNor.Engine.Data.ProductSummary read = Read(existing, source);
                        ProtoReader.EndSubItem(token, source);
                        // A null result keeps the summary already held, so a failed or empty
                        // nested read never clears an earlier one.
                        if (read != null)
                        {
                            summary = read;
                        }
                        break;
                    }
                // Unknown field numbers are skipped, so data written with extra fields can still
                // be read by this code.
                default:
                    source.SkipField();
                    break;
            }
        }
        // KeyValuePair is immutable, so the result is rebuilt from the accumulated key and value
        // and returned. The caller must use the return value because the parameter is a copy.
        value = new KeyValuePair<string, BravoNor.Engine.Data.ProductSummary>(key, summary);
        return value;
    }

    /// <summary>
    /// FriendInformation pairs use exactly the ProductSummary layout: the string key in field 1 and
    /// the nested object as a length-delimited field 2, each left out when null.
    /// </summary>
    private static void Write(KeyValuePair<string, BravoNor.Engine.FriendInformation> value, ProtoWriter dest)
    {
        string key = value.Key;
        if (key != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString((string)key, dest);
        }
        BravoNor.Engine.FriendInformation friend = value.Value;
        if (friend != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem((object)friend, dest);
            Write(friend, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reading mirrors the ProductSummary reader, merging repeated field 2 occurrences into the
    /// same FriendInformation and ignoring null results.
    /// </summary>
    private static KeyValuePair<string, BravoNor.Engine.FriendInformation> Read(KeyValuePair<string, BravoNor.Engine.FriendInformation> value, ProtoReader source)
    {
        string key = value.Key;
        BravoNor.Engine.FriendInformation friend = value.Value;
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    string text = source.ReadString();
                    if (text != null)
                    {
                        key = text;
                    }
                    break;
                case 2:
                    {
                        BravoNor.Engine.FriendInformation existing = friend;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        BravoNor.Engine.FriendInformation read = Read(existing, source);
                        ProtoReader.EndSubItem(token, source);
                        if (read != null)
                        {
                            friend = read;
                        }
                        break;
                    }
                default:
                    source.SkipField();
                    break;
            }
        }
        value = new KeyValuePair<string, BravoNor.Engine.FriendInformation>(key, friend);
        return value;
    }

    /// <summary>
    /// The dictionary is not written as one field. Each of its entries becomes a separate field 2
    /// sub-message holding an int key and a NewCardData, and an empty or null dictionary writes no
    /// field 2 at all.
    /// </summary>
    private static void Write(KeyValuePair<string, Dictionary<int, BravoNor.Engine.Data.NewCardData>> value, ProtoWriter dest)
    {
        string key = value.Key;
        if (key != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString((string)key, dest);
        }
        Dictionary<int, BravoNor.Engine.Data.NewCardData> cards = value.Value;
        if (cards != null)
        {
            // Entries are written in the dictionary's enumeration order, and the reader does not
            // depend on that order.
            Dictionary<int, BravoNor.Engine.Data.NewCardData>.Enumerator enumerator = cards.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, BravoNor.Engine.Data.NewCardData> current = enumerator.Current;
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                // The entry is a struct with no object reference to associate with the sub-item,
                // so null is passed where the other writers pass the nested object.
                SubItemToken token = ProtoWriter.StartSubItem(null, dest);
                Write(current, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
    }

    /// <summary>
    /// Field 2 may appear many times, each once per dictionary entry. All occurrences, whether
    /// consecutive or separated by other fields, are added to a single dictionary.
    /// </summary>
    private static KeyValuePair<string, Dictionary<int, BravoNor.Engine.Data.NewCardData>> Read(KeyValuePair<string, Dictionary<int, BravoNor.Engine.Data.NewCardData>> value, ProtoReader source)
    {
        string key = value.Key;
        Dictionary<int, BravoNor.Engine.Data.NewCardData> dictionary = value.Value;
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    string text = source.ReadString();
                    if (text != null)
                    {
                        key = text;
                    }
                    break;
                case 2:
                    {
                        Dictionary<int, BravoNor.Engine.Data.NewCardData> original = dictionary;
                        // A dictionary is created only when the incoming pair had none. An
                        // existing dictionary is appended to, so entries already in it stay.
                        if (dictionary == null)
                        {
                            dictionary = (original = new Dictionary<int, BravoNor.Engine.Data.NewCardData>());
                        }
                        // The current field number is remembered so the loop below can keep
                        // consuming entries only while the next tag carries the same number.
                        int fieldNumber = source.FieldNumber;
                        // The first entry's header has already been read by the outer loop, hence
                        // do-while. For example, three consecutive field 2 entries are read in one
                        // pass, and a field 1 in between ends this pass until the outer loop
                        // returns here.
                        do
                        {
                            Dictionary<int, BravoNor.Engine.Data.NewCardData> target = dictionary;
                            // Each entry starts from a default pair so that nothing from the
                            // previous entry leaks into the next one.
                            KeyValuePair<int, BravoNor.Engine.Data.NewCardData> empty = default(KeyValuePair<int, BravoNor.Engine.Data.NewCardData>);
                            KeyValuePair<int, BravoNor.Engine.Data.NewCardData> entry = empty;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            KeyValuePair<int, BravoNor.Engine.Data.NewCardData> read = Read(entry, source);
                            ProtoReader.EndSubItem(token, source);
                            // Dictionary.Add throws on a key that is already present. A stream
                            // carrying the same int key twice, or a key already in the caller's
                            // dictionary, fails here rather than overwriting.
                            target.Add(read.Key, read.Value);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        Dictionary<int, BravoNor.Engine.Data.NewCardData> replaced = ((original == dictionary) ? null : dictionary);
                        if (replaced != null)
                        {
                            dictionary = replaced;
                        }
                        break;
                    }
                default:
                    source.SkipField();
                    break;
            }
        }
        value = new KeyValuePair<string, Dictionary<int, BravoNor.Engine.Data.NewCardData>>(key, dictionary);
        return value;
    }

    /// <summary>
    /// PlayType has fourteen members mapped to 0 through 13 in the order listed. For example,
    /// Concede is written as the tag byte 0x08 followed by 0x08.
    /// </summary>
    private static void Write(BravoNor.Engine.Dtos.PlayType value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case BravoNor.Engine.Dtos.PlayType.None:
                ProtoWriter.WriteInt32((int)0, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.EndMainPhase:
                ProtoWriter.WriteInt32((int)1, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.EndSurprisePhase:
                ProtoWriter.WriteInt32((int)2, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.PlayCard:
                ProtoWriter.WriteInt32((int)3, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.Mulligan:
                ProtoWriter.WriteInt32((int)4, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.EndMulligan:
                ProtoWriter.WriteInt32((int)5, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.SelectTarget:
                ProtoWriter.WriteInt32((int)6, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.SelectRandomTarget:
                ProtoWriter.WriteInt32((int)7, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.Concede:
                ProtoWriter.WriteInt32((int)8, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.StartGame:
                ProtoWriter.WriteInt32((int)9, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.ForceEndTurn:
                ProtoWriter.WriteInt32((int)10, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.KeepSuperBlock:
                ProtoWriter.WriteInt32((int)11, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.PlaySuperBlock:
                ProtoWriter.WriteInt32((int)12, dest);
                break;
            case BravoNor.Engine.Dtos.PlayType.HorribleFailure:
                ProtoWriter.WriteInt32((int)13, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// This expects the tag to have been consumed already. A raw value of 12 yields PlaySuperBlock.
    /// </summary>
    private static BravoNor.Engine.Dtos.PlayType Read(BravoNor.Engine.Dtos.PlayType value, ProtoReader source)
    {
        int raw = source.ReadInt32();
        switch (raw)
        {
            case 0:
                value = BravoNor.Engine.Dtos.PlayType.None;
                break;
            case 1:
                value = BravoNor.Engine.Dtos.PlayType.EndMainPhase;
                break;
            case 2:
                value = BravoNor.Engine.Dtos.PlayType.EndSurprisePhase;
                break;
            case 3:
                value = BravoNor.Engine.Dtos.PlayType.PlayCard;
                break;
            case 4:
                value = BravoNor.Engine.Dtos.PlayType.Mulligan;
                break;
            case 5:
                value = BravoNor.Engine.Dtos.PlayType.EndMulligan;
                break;
            case 6:
                value = BravoNor.Engine.Dtos.PlayType.SelectTarget;
                break;
            case 7:
                value = BravoNor.Engine.Dtos.PlayType.SelectRandomTarget;
                break;
            case 8:
                value = BravoNor.Engine.Dtos.PlayType.Concede;
                break;
            case 9:
                value = BravoNor.Engine.Dtos.PlayType.StartGame;
                break;
            case 10:
                value = BravoNor.Engine.Dtos.PlayType.ForceEndTurn;
                break;
            case 11:
                value = BravoNor.Engine.Dtos.PlayType.KeepSuperBlock;
                break;
            case 12:
                value = BravoNor.Engine.Dtos.PlayType.PlaySuperBlock;
                break;
            case 13:
                value = BravoNor.Engine.Dtos.PlayType.HorribleFailure;
                break;
            // Numbers outside 0 to 13, including negative ones, throw rather than producing an
            // undefined PlayType.
            default:
                source.ThrowEnumException(typeof(BravoNor.Engine.Dtos.PlayType), raw);
                break;
        }
        return value;
    }

    /// <summary>
    /// This has the same layout as the NewCardData dictionary pair: the key in field 1, then one
    /// field 2 sub-message per int-to-int entry, in enumeration order.
    /// </summary>
    private static void Write(KeyValuePair<string, Dictionary<int, int>> value, ProtoWriter dest)
    {
        string key = value.Key;
        if (key != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString((string)key, dest);
        }
        Dictionary<int, int> counts = value.Value;
        if (counts != null)
        {
            Dictionary<int, int>.Enumerator enumerator = counts.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, int> current = enumerator.Current;
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(null, dest);
                Write(current, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
    }

    /// <summary>
    /// Entries from every field 2 occurrence go into one dictionary, which is created only if the
    /// incoming pair had none.
    /// </summary>
    private static KeyValuePair<string, Dictionary<int, int>> Read(KeyValuePair<string, Dictionary<int, int>> value, ProtoReader source)
    {
        string key = value.Key;
        Dictionary<int, int> dictionary = value.Value;
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    string text = source.ReadString();
                    if (text != null)
                    {
                        key = text;
                    }
                    break;
                case 2:
                    {
                        Dictionary<int, int> original = dictionary;
                        if (dictionary == null)
                        {
                            dictionary = (original = new Dictionary<int, int>());
                        }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            Dictionary<int, int> target = dictionary;
                            KeyValuePair<int, int> empty = default(KeyValuePair<int, int>);
                            KeyValuePair<int, int> entry = empty;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            KeyValuePair<int, int> read = Read(entry, source);
                            ProtoReader.EndSubItem(token, source);
                            // A key repeated in the stream, or one already in the caller's
                            // dictionary, makes Add throw.
                            target.Add(read.Key, read.Value);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        Dictionary<int, int> replaced = ((original == dictionary) ? null : dictionary);
                        if (replaced != null)
                        {
                            dictionary = replaced;
                        }
                        break;
                    }
                default:
                    source.SkipField();
                    break;
            }
        }
        value = new KeyValuePair<string, Dictionary<int, int>>(key, dictionary);
        return value;
    }

    /// <summary>
    /// Only two TargetingPhase values are accepted: Primary as 0 and Secondary as 1. Any other
    /// value throws.
    /// </summary>
    private static void Write(BravoNor.Engine.Effects.TargetingPhase value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case BravoNor.Engine.Effects.TargetingPhase.Primary:
                ProtoWriter.WriteInt32((int)0, dest);
                break;
            case BravoNor.Engine.Effects.TargetingPhase.Secondary:
                ProtoWriter.WriteInt32((int)1, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// The tag must already be consumed. For example, a raw 1 yields Secondary and a raw 2 throws.
    /// </summary>
    private static BravoNor.Engine.Effects.TargetingPhase Read(BravoNor.Engine.Effects.TargetingPhase value, ProtoReader source)
    {
        int raw = source.ReadInt32();
        switch (raw)
        {
            case 0:
                value = BravoNor.Engine.Effects.TargetingPhase.Primary;
                break;
            case 1:
                value = BravoNor.Engine.Effects.TargetingPhase.Secondary;
                break;
            default:
                source.ThrowEnumException(typeof(BravoNor.Engine.Effects.TargetingPhase), raw);
                break;
        }
        return value;
    }

    /// <summary>
    /// Here the key is itself a nested message, written as a length-delimited field 1 when it is
    /// not null. Each effect in the list follows as its own field 2.
    /// </summary>
    private static void Write(KeyValuePair<BravoNor.Engine.TriggerData, List<BravoNor.Engine.Effect>> value, ProtoWriter dest)
    {
        BravoNor.Engine.TriggerData key = value.Key;
        if (key != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem((object)key, dest);
            Write(key, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        List<BravoNor.Engine.Effect> effects = value.Value;
        if (effects != null)
        {
            // Effects are written in list order, and the reader appends them in the order read, so
            // the list order survives a round trip.
            List<BravoNor.Engine.Effect>.Enumerator enumerator = effects.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BravoNor.Engine.Effect current = enumerator.Current;
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                SubItemToken effectToken = ProtoWriter.StartSubItem((object)current, dest);
                Write(current, dest);
                ProtoWriter.EndSubItem(effectToken, dest);
            }
        }
    }

    /// <summary>
    /// The TriggerData key is merged across repeated field 1 occurrences. Effects from every field
    /// 2 occurrence are appended to one list.
    /// </summary>
    private static KeyValuePair<BravoNor.Engine.TriggerData, List<BravoNor.Engine.Effect>> Read(KeyValuePair<BravoNor.Engine.TriggerData, List<BravoNor.Engine.Effect>> value, ProtoReader source)
    {
        BravoNor.Engine.TriggerData key = value.Key;
        List<BravoNor.Engine.Effect> list = value.Value;
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        // The key read so far is passed in so that a second field 1 merges into it
                        // rather than replacing it.
                        BravoNor.Engine.TriggerData existing = key;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        BravoNor.Engine.TriggerData read = Read(existing, source);
                        ProtoReader.EndSubItem(token, source);
                        if (read != null)
                        {
                            key = read;
                        }
                        break;
                    }
                case 2:
                    {
                        List<BravoNor.Engine.Effect> original = list;
                        // The list is created only when the incoming pair had none. An existing
                        // list is appended to, not cleared.
                        if (list == null)
                        {
                            list = new List<BravoNor.Engine.Effect>();
                        }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            List<BravoNor.Engine.Effect> target = list;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // Each element is read with null as its starting value, so every
                            // effect is a fresh object rather than a merge into an earlier one.
                            BravoNor.Engine.Effect effect = Read((BravoNor.Engine.Effect)null, source);
                            ProtoReader.EndSubItem(token, source);
                            // The result of the nested Read is added as returned, without the null
                            // check that the key path applies.
                            target.Add(effect);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        List<BravoNor.Engine.Effect> replaced = ((original == list) ? null : list);
                        if (replaced != null)
                        {
                            list = replaced;
                        }
                        break;
                    }
                default:
                    source.SkipField();
                    break;
            }
        }
        value = new KeyValuePair<BravoNor.Engine.TriggerData, List<BravoNor.Engine.Effect>>(key, list);
        return value;
    }

    /// <summary>
    /// The long value has no null state, so only the key can be left out. The amount is always
    /// emitted as field 2.
    /// </summary>
    private static void Write(KeyValuePair<string, long> value, ProtoWriter dest)
    {
        string key = value.Key;
        if (key != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString((string)key, dest);
        }
        long amount = value.Value;
        // Field 2 with wire type Variant has the tag byte 0x10. An amount of 0 is still written as
        // 0x10 0x00.
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt64(amount, dest);
    }

    /// <summary>
    /// If field 2 never appears, the amount stays at the incoming value. For a default pair that is
    /// 0.
    /// </summary>
    private static KeyValuePair<string, long> Read(KeyValuePair<string, long> value, ProtoReader source)
    {
        string key = value.Key;
        long amount = value.Value;
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        string text = source.ReadString();
                        if (text != null)
                        {
                            key = text;
                        }
                        break;
                    }
                case 2:
                    // ReadInt64 decodes the varint written by WriteInt64, so negative amounts
                    // round-trip but take the full ten-byte varint form.
                    amount = source.ReadInt64();
                    break;
                default:
                    source.SkipField();
                    break;
            }
        }
        value = new KeyValuePair<string, long>(key, amount);
        return value;
    }

    /// <summary>
    /// The int key has no null state and is always written as field 1. Only the NewCardData value
    /// can be left out.
    /// </summary>
    private static void Write(KeyValuePair<int, BravoNor.Engine.Data.NewCardData> value, ProtoWriter dest)
    {
        int key = value.Key;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(key, dest);
        BravoNor.Engine.Data.NewCardData card = value.Value;
        if (card != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem((object)card, dest);
            Write(card, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// This reader decodes each sub-item produced by the string-to-card dictionary writer, and that
    /// dictionary's reader passes it a default pair every time.
    /// </summary>
    private static KeyValuePair<int, BravoNor.Engine.Data.NewCardData> Read(KeyValuePair<int, BravoNor.Engine.Data.NewCardData> value, ProtoReader source)
    {
        int key = value.Key;
        BravoNor.Engine.Data.NewCardData card = value.Value;
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    // If field 1 is missing, the key stays at the incoming value, which is 0 when
                    // the caller passed a default pair.
                    key = source.ReadInt32();
                    break;
                case 2:
                    {
                        BravoNor.Engine.Data.NewCardData existing = card;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        BravoNor.Engine.Data.NewCardData read = Read(existing, source);
                        ProtoReader.EndSubItem(token, source);
                        if (read != null)
                        {
                            card = read;
                        }
                        break;
                    }
                default:
                    source.SkipField();
                    break;
            }
        }
        value = new KeyValuePair<int, BravoNor.Engine.Data.NewCardData>(key, card);
        return value;
    }

    /// <summary>
    /// The key for a type is the integer stored for it in knownTypes.
    /// </summary>
    protected override int GetKeyImpl(Type type)
    {
        int value;
        if (knownTypes.TryGetValue(type, out value))
        {
            return value;
        }
        // A type that is not in knownTypes yields -1 rather than throwing.
        return -1;
    }
}
