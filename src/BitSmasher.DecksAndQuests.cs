/*
 * Encodes and decodes deck lists, deck collections, quest progress, quest data and quest rewards
 * in protobuf wire format through ProtoWriter and ProtoReader. Each Write first checks that the
 * object's runtime type is exactly the expected one. It then emits fields in ascending
 * field-number order, leaving out null references and empty nullable values but always writing
 * plain numbers, booleans, dates and enums. Each Read loops over field headers until the reader
 * reports none left, creates the target on first use, registers it with NoteObject and skips
 * unknown fields. Collections nest their elements as length-delimited sub-items by calling the
 * element's Write or Read between StartSubItem and EndSubItem, so those calls must stay paired.
 */
using BravoNor.Engine.Data;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class BitSmasher : TypeModel
{
	/// <summary>
	/// Fills value from the current message or sub-item, or builds a new CustomDeckList when value
	/// is null. The loop ends when ReadFieldHeader returns 0 at the end of the message. Fields 1 to
	/// 3 are strings for DeckName, DeckFileName and ThemeName, and field 4 holds card ids. An empty
	/// message still yields a fresh, registered instance from the final null check, so the caller
	/// never gets null back.
	/// </summary>
	private static CustomDeckList Read(CustomDeckList value, ProtoReader source)
	{
		int num;
		string text;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				// The target is created lazily inside every case so that NoteObject registers it
				// before any field content is read. Each case repeats this check because any field
				// may come first.
				if (value == null)
				{
					CustomDeckList customDeckList = new CustomDeckList();
					ProtoReader.NoteObject(customDeckList, source);
					value = customDeckList;
				}
				text = source.ReadString();
				// Only a non-null result overwrites DeckName, so a value already on the object is
				// otherwise kept.
				if (text != null)
				{
					value.DeckName = text;
				}
				break;
			case 2:
				if (value == null)
				{
					CustomDeckList customDeckList2 = new CustomDeckList();
					ProtoReader.NoteObject(customDeckList2, source);
					value = customDeckList2;
				}
				text = source.ReadString();
				if (text != null)
				{
					value.DeckFileName = text;
				}
				break;
			case 3:
				if (value == null)
				{
					CustomDeckList customDeckList3 = new CustomDeckList();
					ProtoReader.NoteObject(customDeckList3, source);
					value = customDeckList3;
				}
				text = source.ReadString();
				if (text != null)
				{
					value.ThemeName = text;
				}
				break;
			case 4:
			{
				if (value == null)
				{
					CustomDeckList customDeckList4 = new CustomDeckList();
					ProtoReader.NoteObject(customDeckList4, source);
					value = customDeckList4;
				}
				// list2 remembers the list the object already had, so the reassignment below can
				// tell whether a new list was made here.
				List<int> list = value.Cards;
				List<int> list2 = list;
				List<int> list3 = list;
				if (list3 == null)
				{
					list3 = (list = new List<int>());
				}
				// A length-delimited wire type means the ids arrive packed, as one field holding
				// consecutive varints. Otherwise each id has its own field-4 header, and the
				// do-while keeps reading while the next header repeats the same field number. For
				// example, ids 3 and 7 may come as one packed block or as two separate varint
				// fields, and both forms append [3, 7].
				if (source.WireType == global::ProtoBuf.WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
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
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
				// The property is set only when the list was created here. When Cards already
				// existed, the ids were appended in place, so an existing [1] plus 3 and 7 becomes
				// [1, 3, 7] without reassignment.
				list2 = ((list2 != list) ? list : null);
				if (list2 != null)
				{
					value.Cards = list2;
				}
				break;
			}
			default:
			{
				if (value == null)
				{
					CustomDeckList customDeckList5 = new CustomDeckList();
					ProtoReader.NoteObject(customDeckList5, source);
					value = customDeckList5;
				}
				// Unknown field numbers are skipped, so data carrying extra fields still reads.
				source.SkipField();
				break;
			}
			}
		}
		if (value == null)
		{
			CustomDeckList customDeckList6 = new CustomDeckList();
			ProtoReader.NoteObject(customDeckList6, source);
			value = customDeckList6;
		}
		return value;
	}

	/// <summary>
	/// Writes each dictionary entry as its own length-delimited field 1 and hands the pair's key
	/// and deck list to the KeyValuePair overload of Write. obj must be non-null because GetType is
	/// called on it, and an instance of a derived type is rejected via ThrowUnexpectedSubtype. A
	/// null dictionary writes nothing, and entries follow the dictionary's enumeration order.
	/// </summary>
	private static void Write(CustomDeckListCollection obj, ProtoWriter dest)
	{
		if (((object)obj).GetType() != typeof(CustomDeckListCollection))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(CustomDeckListCollection), ((object)obj).GetType());
		}
		Dictionary<string, List<CustomDeckList>> customDecks = obj.CustomDecks;
		if (customDecks == null)
		{
			return;
		}
		foreach (KeyValuePair<string, List<CustomDeckList>> item in customDecks)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(null, dest);
			Write(item, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	/// <summary>
	/// Rebuilds CustomDecks from field-1 entries, each a sub-item decoded by the KeyValuePair
	/// overload of Read and then added to the dictionary. Entries go into any dictionary the object
	/// already holds, so reading into an existing collection merges rather than replaces.
	/// </summary>
	private static CustomDeckListCollection Read(CustomDeckListCollection obj, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
			{
				if (obj == null)
				{
					CustomDeckListCollection customDeckListCollection = new CustomDeckListCollection();
					ProtoReader.NoteObject(customDeckListCollection, source);
					obj = customDeckListCollection;
				}
				Dictionary<string, List<CustomDeckList>> customDecks = obj.CustomDecks;
				Dictionary<string, List<CustomDeckList>> dictionary = customDecks;
				Dictionary<string, List<CustomDeckList>> dictionary2 = customDecks;
				if (dictionary2 == null)
				{
					dictionary2 = (customDecks = new Dictionary<string, List<CustomDeckList>>());
				}
				// fieldNumber is reused to hold the current field, so TryReadFieldHeader can
				// consume further consecutive field-1 entries in the same pass.
				fieldNumber = source.FieldNumber;
				do
				{
					Dictionary<string, List<CustomDeckList>> obj2 = customDecks;
					KeyValuePair<string, List<CustomDeckList>> keyValuePair = default(KeyValuePair<string, List<CustomDeckList>>);
					KeyValuePair<string, List<CustomDeckList>> value = keyValuePair;
					SubItemToken token = ProtoReader.StartSubItem(source);
					// Each entry starts from a default pair and is added through
					// ICollection<KeyValuePair>.Add. For a Dictionary, that Add throws on a
					// duplicate key instead of overwriting, so two entries with the same deck key
					// make the read fail.
					KeyValuePair<string, List<CustomDeckList>> item = Read(value, source);
					ProtoReader.EndSubItem(token, source);
					((ICollection<KeyValuePair<string, List<CustomDeckList>>>)obj2).Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				// As with the card lists, the dictionary is assigned back only when it was created
				// here because CustomDecks was null.
				dictionary = ((dictionary != customDecks) ? customDecks : null);
				if (dictionary != null)
				{
					obj.CustomDecks = customDecks;
				}
				break;
			}
			default:
				if (obj == null)
				{
					CustomDeckListCollection customDeckListCollection2 = new CustomDeckListCollection();
					ProtoReader.NoteObject(customDeckListCollection2, source);
					obj = customDeckListCollection2;
				}
				source.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			CustomDeckListCollection customDeckListCollection3 = new CustomDeckListCollection();
			ProtoReader.NoteObject(customDeckListCollection3, source);
			obj = customDeckListCollection3;
		}
		return obj;
	}

	/// <summary>
	/// Writes Id, Name, HeroId and Theme as fields 1 to 4, each only when non-null, and then the
	/// Cards ids as field 5. obj must be non-null and exactly a PlayerDeck.
	/// </summary>
	private static void Write(PlayerDeck obj, ProtoWriter dest)
	{
		if (((object)obj).GetType() != typeof(PlayerDeck))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(PlayerDeck), ((object)obj).GetType());
		}
		string id = obj.Id;
		if (id != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(id, dest);
		}
		string name = obj.Name;
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(name, dest);
		}
		string heroId = obj.HeroId;
		if (heroId != null)
		{
			ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(heroId, dest);
		}
		string theme = obj.Theme;
		if (theme != null)
		{
			ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(theme, dest);
		}
		List<int> cards = obj.Cards;
		// Returning early on a null list skips nothing because Cards is the last field. Any field
		// added after it would be lost whenever Cards is null.
		if (cards == null)
		{
			return;
		}
		// Cards are written unpacked, with one field-5 header per id, so ids [3, 7] produce two
		// headers. Read accepts this form as well as the packed one.
		foreach (int item in cards)
		{
			int value = item;
			ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32(value, dest);
		}
	}

	/// <summary>
	/// Mirrors Write(PlayerDeck): fields 1 to 4 set the string properties when non-null, and field
	/// 5 appends card ids. A missing field leaves its property as constructed or as it already was
	/// on obj. An empty sub-item still returns a new PlayerDeck.
	/// </summary>
	private static PlayerDeck Read(PlayerDeck obj, ProtoReader source)
	{
		int num;
		string text;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (obj == null)
				{
					PlayerDeck playerDeck = new PlayerDeck();
					ProtoReader.NoteObject(playerDeck, source);
					obj = playerDeck;
				}
				text = source.ReadString();
				if (text != null)
				{
					obj.Id = text;
				}
				break;
			case 2:
				if (obj == null)
				{
					PlayerDeck playerDeck2 = new PlayerDeck();
					ProtoReader.NoteObject(playerDeck2, source);
					obj = playerDeck2;
				}
				text = source.ReadString();
				if (text != null)
				{
					obj.Name = text;
				}
				break;
			case 3:
				if (obj == null)
				{
					PlayerDeck playerDeck3 = new PlayerDeck();
					ProtoReader.NoteObject(playerDeck3, source);
					obj = playerDeck3;
				}
				text = source.ReadString();
				if (text != null)
				{
					obj.HeroId = text;
				}
				break;
			case 4:
				if (obj == null)
				{
					PlayerDeck playerDeck4 = new PlayerDeck();
					ProtoReader.NoteObject(playerDeck4, source);
					obj = playerDeck4;
				}
				text = source.ReadString();
				if (text != null)
				{
					obj.Theme = text;
				}
				break;
			case 5:
			{
				if (obj == null)
				{
					PlayerDeck playerDeck5 = new PlayerDeck();
					ProtoReader.NoteObject(playerDeck5, source);
					obj = playerDeck5;
				}
				List<int> list = obj.Cards;
				List<int> list2 = list;
				List<int> list3 = list;
				if (list3 == null)
				{
					list3 = (list = new List<int>());
				}
				// Both packed and unpacked encodings are accepted here, in the same way as for
				// CustomDeckList card ids.
				if (source.WireType == global::ProtoBuf.WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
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
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
				// Assigns Cards only when the list was created above. An existing list has already
				// received the ids in place.
				list2 = ((list2 != list) ? list : null);
				if (list2 != null)
				{
					obj.Cards = list2;
				}
				break;
			}
			default:
			{
				if (obj == null)
				{
					PlayerDeck playerDeck6 = new PlayerDeck();
					ProtoReader.NoteObject(playerDeck6, source);
					obj = playerDeck6;
				}
				source.SkipField();
				break;
			}
			}
		}
		if (obj == null)
		{
			PlayerDeck playerDeck7 = new PlayerDeck();
			ProtoReader.NoteObject(playerDeck7, source);
			obj = playerDeck7;
		}
		return obj;
	}

	/// <summary>
	/// Writes each deck as a length-delimited field-1 sub-item, passing the deck itself to
	/// StartSubItem. BatchIdentifier follows as field 2 when non-null. A null Decks list writes no
	/// field 1 but still reaches the batch identifier.
	/// </summary>
	private static void Write(PlayerDeckCollection obj, ProtoWriter dest)
	{
		if (((object)obj).GetType() != typeof(PlayerDeckCollection))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(PlayerDeckCollection), ((object)obj).GetType());
		}
		List<PlayerDeck> decks = obj.Decks;
		if (decks != null)
		{
			foreach (PlayerDeck item in decks)
			{
				ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(item, dest);
				Write(item, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
		string batchIdentifier = obj.BatchIdentifier;
		if (batchIdentifier != null)
		{
			ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(batchIdentifier, dest);
		}
	}

	/// <summary>
	/// Reads field-1 decks and the field-2 batch identifier in any order. Each deck is decoded into
	/// a fresh PlayerDeck, since null is passed to Read, and then appended to Decks. A later run of
	/// field-1 entries appends to the same list, because Decks is set after the first run.
	/// </summary>
	private static PlayerDeckCollection Read(PlayerDeckCollection obj, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
			{
				if (obj == null)
				{
					PlayerDeckCollection playerDeckCollection = new PlayerDeckCollection();
					ProtoReader.NoteObject(playerDeckCollection, source);
					obj = playerDeckCollection;
				}
				List<PlayerDeck> decks = obj.Decks;
				List<PlayerDeck> list = decks;
				List<PlayerDeck> list2 = decks;
				if (list2 == null)
				{
					list2 = (decks = new List<PlayerDeck>());
				}
				fieldNumber = source.FieldNumber;
				do
				{
					List<PlayerDeck> list3 = decks;
					SubItemToken token = ProtoReader.StartSubItem(source);
					// The cast selects the PlayerDeck overload of Read for the null argument.
					PlayerDeck playerDeck = Read((PlayerDeck)null, source);
					ProtoReader.EndSubItem(token, source);
					PlayerDeck item = playerDeck;
					list3.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				list = ((list != decks) ? decks : null);
				if (list != null)
				{
					obj.Decks = decks;
				}
				break;
			}
			case 2:
			{
				if (obj == null)
				{
					PlayerDeckCollection playerDeckCollection2 = new PlayerDeckCollection();
					ProtoReader.NoteObject(playerDeckCollection2, source);
					obj = playerDeckCollection2;
				}
				string text = source.ReadString();
				if (text != null)
				{
					obj.BatchIdentifier = text;
				}
				break;
			}
			default:
				if (obj == null)
				{
					PlayerDeckCollection playerDeckCollection3 = new PlayerDeckCollection();
					ProtoReader.NoteObject(playerDeckCollection3, source);
					obj = playerDeckCollection3;
				}
				source.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			PlayerDeckCollection playerDeckCollection4 = new PlayerDeckCollection();
			ProtoReader.NoteObject(playerDeckCollection4, source);
			obj = playerDeckCollection4;
		}
		return obj;
	}

	/// <summary>
	/// Writes EventName as field 1 when non-null and Progress as field 2 unconditionally, so a
	/// progress of 0 still appears on the wire.
	/// </summary>
	private static void Write(QuestEventProgression obj, ProtoWriter dest)
	{
		if (((object)obj).GetType() != typeof(QuestEventProgression))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(QuestEventProgression), ((object)obj).GetType());
		}
		string eventName = obj.EventName;
		if (eventName != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(eventName, dest);
		}
		int progress = obj.Progress;
		ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(progress, dest);
	}

	/// <summary>
	/// Uses nested if checks instead of a switch. Field 2 sets Progress, field 1 sets EventName,
	/// and any other field is skipped, with continue returning to the header loop. A stream with
	/// neither field yields a new object holding whatever its constructor sets.
	/// </summary>
	private static QuestEventProgression Read(QuestEventProgression obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (obj == null)
					{
						QuestEventProgression questEventProgression = new QuestEventProgression();
						ProtoReader.NoteObject(questEventProgression, source);
						obj = questEventProgression;
					}
					source.SkipField();
					continue;
				}
				if (obj == null)
				{
					QuestEventProgression questEventProgression2 = new QuestEventProgression();
					ProtoReader.NoteObject(questEventProgression2, source);
					obj = questEventProgression2;
				}
				// Progress takes whatever int arrives, negative values included.
				int progress = source.ReadInt32();
				obj.Progress = progress;
			}
			else
			{
				if (obj == null)
				{
					QuestEventProgression questEventProgression3 = new QuestEventProgression();
					ProtoReader.NoteObject(questEventProgression3, source);
					obj = questEventProgression3;
				}
				string text = source.ReadString();
				if (text != null)
				{
					obj.EventName = text;
				}
			}
		}
		if (obj == null)
		{
			QuestEventProgression questEventProgression4 = new QuestEventProgression();
			ProtoReader.NoteObject(questEventProgression4, source);
			obj = questEventProgression4;
		}
		return obj;
	}

	/// <summary>
	/// Emits fields 1 to 8 in order. Id, Claim, Rewards and AssociatedHeroId are left out when
	/// null, while Reward, LinearProgression, UtcStartTime and QuestType are always written, even
	/// at their default values.
	/// </summary>
	private static void Write(ClientQuestData obj, ProtoWriter dest)
	{
		if (((object)obj).GetType() != typeof(ClientQuestData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ClientQuestData), ((object)obj).GetType());
		}
		string id = obj.Id;
		if (id != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(id, dest);
		}
		string claim = obj.Claim;
		if (claim != null)
		{
			ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(claim, dest);
		}
		int reward = obj.Reward;
		ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(reward, dest);
		bool linearProgression = obj.LinearProgression;
		ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteBoolean(linearProgression, dest);
		DateTime utcStartTime = obj.UtcStartTime;
		ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
		// The DateTime goes through BclHelpers under a length-delimited header, which is why Read
		// decodes field 5 with BclHelpers.ReadDateTime.
		BclHelpers.WriteDateTime(utcStartTime, dest);
		QuestReward rewards = obj.Rewards;
		if (rewards != null)
		{
			ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
			// Rewards is nested as its own sub-item and encoded by Write(QuestReward) between
			// StartSubItem and EndSubItem.
			SubItemToken token = ProtoWriter.StartSubItem(rewards, dest);
			Write(rewards, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		QuestType questType = obj.QuestType;
		ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
		// QuestType is mapped explicitly to wire numbers 0 to 4, so QuestType.Hero is written as
		// 4. Any other enum value goes to ThrowEnumException instead of being written.
		switch (questType)
		{
		case QuestType.Unknown:
			ProtoWriter.WriteInt32(0, dest);
			break;
		case QuestType.Random:
			ProtoWriter.WriteInt32(1, dest);
			break;
		case QuestType.Linear:
			ProtoWriter.WriteInt32(2, dest);
			break;
		case QuestType.FeatureUnlock:
			ProtoWriter.WriteInt32(3, dest);
			break;
		case QuestType.Hero:
			ProtoWriter.WriteInt32(4, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, (object)questType);
			break;
		}
		string associatedHeroId = obj.AssociatedHeroId;
		if (associatedHeroId != null)
		{
			ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(associatedHeroId, dest);
		}
	}

	/// <summary>
	/// Decodes the fields written by Write(ClientQuestData). They may arrive in any order, and
	/// unknown numbers are skipped.
	/// </summary>
	private static ClientQuestData Read(ClientQuestData obj, ProtoReader source)
	{
		int num;
		string text;
		int num2;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (obj == null)
				{
					ClientQuestData clientQuestData = new ClientQuestData();
					ProtoReader.NoteObject(clientQuestData, source);
					obj = clientQuestData;
				}
				text = source.ReadString();
				if (text != null)
				{
					obj.Id = text;
				}
				break;
			case 2:
				if (obj == null)
				{
					ClientQuestData clientQuestData2 = new ClientQuestData();
					ProtoReader.NoteObject(clientQuestData2, source);
					obj = clientQuestData2;
				}
				text = source.ReadString();
				if (text != null)
				{
					obj.Claim = text;
				}
				break;
			case 3:
				if (obj == null)
				{
					ClientQuestData clientQuestData3 = new ClientQuestData();
					ProtoReader.NoteObject(clientQuestData3, source);
					obj = clientQuestData3;
				}
				num2 = source.ReadInt32();
				obj.Reward = num2;
				break;
			case 4:
			{
				if (obj == null)
				{
					ClientQuestData clientQuestData4 = new ClientQuestData();
					ProtoReader.NoteObject(clientQuestData4, source);
					obj = clientQuestData4;
				}
				bool linearProgression = source.ReadBoolean();
				obj.LinearProgression = linearProgression;
				break;
			}
			case 5:
			{
				if (obj == null)
				{
					ClientQuestData clientQuestData5 = new ClientQuestData();
					ProtoReader.NoteObject(clientQuestData5, source);
					obj = clientQuestData5;
				}
				DateTime utcStartTime = BclHelpers.ReadDateTime(source);
				obj.UtcStartTime = utcStartTime;
				break;
			}
			case 6:
			{
				if (obj == null)
				{
					ClientQuestData clientQuestData6 = new ClientQuestData();
					ProtoReader.NoteObject(clientQuestData6, source);
					obj = clientQuestData6;
				}
				// The current Rewards value is passed to Read(QuestReward) as its starting object.
				// The property is replaced only when the result is non-null.
				QuestReward rewards = obj.Rewards;
				SubItemToken token = ProtoReader.StartSubItem(source);
				QuestReward questReward = Read(rewards, source);
				ProtoReader.EndSubItem(token, source);
				QuestReward questReward2 = questReward;
				if (questReward2 != null)
				{
					obj.Rewards = questReward2;
				}
				break;
			}
			case 7:
			{
				if (obj == null)
				{
					ClientQuestData clientQuestData7 = new ClientQuestData();
					ProtoReader.NoteObject(clientQuestData7, source);
					obj = clientQuestData7;
				}
				// Wire numbers 0 to 4 map back to the enum, so 2 becomes QuestType.Linear. Any
				// other number, such as 5, goes to ThrowEnumException instead of being stored.
				int num3 = source.ReadInt32();
				QuestType questType = QuestType.Unknown;
				switch (num3)
				{
				case 0:
					questType = QuestType.Unknown;
					break;
				case 1:
					questType = QuestType.Random;
					break;
				case 2:
					questType = QuestType.Linear;
					break;
				case 3:
					questType = QuestType.FeatureUnlock;
					break;
				case 4:
					questType = QuestType.Hero;
					break;
				default:
					source.ThrowEnumException(typeof(QuestType), num3);
					break;
				}
				obj.QuestType = questType;
				break;
			}
			case 8:
				if (obj == null)
				{
					ClientQuestData clientQuestData8 = new ClientQuestData();
					ProtoReader.NoteObject(clientQuestData8, source);
					obj = clientQuestData8;
				}
				text = source.ReadString();
				if (text != null)
				{
					obj.AssociatedHeroId = text;
				}
				break;
			default:
			{
				if (obj == null)
				{
					ClientQuestData clientQuestData9 = new ClientQuestData();
					ProtoReader.NoteObject(clientQuestData9, source);
					obj = clientQuestData9;
				}
				source.SkipField();
				break;
			}
			}
		}
		if (obj == null)
		{
			ClientQuestData clientQuestData10 = new ClientQuestData();
			ProtoReader.NoteObject(clientQuestData10, source);
			obj = clientQuestData10;
		}
		return obj;
	}

	/// <summary>
	/// Writes gems, silver and sparks as fields 1 to 3 unconditionally, so zero amounts still
	/// appear on the wire. Pack strings follow as field 4 when the list is non-null, and cardId
	/// follows as field 5 only when it has a value.
	/// </summary>
	private static void Write(QuestReward obj, ProtoWriter dest)
	{
		if (((object)obj).GetType() != typeof(QuestReward))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(QuestReward), ((object)obj).GetType());
		}
		int value = obj.gems;
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(value, dest);
		int value2 = obj.silver;
		ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(value2, dest);
		int value3 = obj.sparks;
		ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(value3, dest);
		List<string> pack = obj.pack;
		if (pack != null)
		{
			// Each pack string gets its own field-4 header, so a list of three strings produces
			// three fields in list order.
			foreach (string item in pack)
			{
				string text = item;
				ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(text, dest);
			}
		}
		int? cardId = obj.cardId;
		// Leaving field 5 out when cardId has no value lets a reader tell a missing card id apart
		// from an id of 0.
		if (cardId.HasValue)
		{
			int value4 = cardId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32(value4, dest);
		}
	}
}
