/*
 * Serializes and deserializes quest rewards, quest progression, purchase history, product
 * summaries, PvP data and identity reconciliation selections in protobuf wire format, as part of a
 * TypeModel subclass. Each Write checks the exact runtime type, then emits fields in field-number
 * order, skipping null references but always writing value-typed fields; nested messages and map
 * entries are wrapped in sub-item tokens. Each Read loops over field headers until none remain,
 * creates its target only when needed and registers it with NoteObject, hands nested messages to
 * other Read overloads and skips unknown fields. Repeated fields are read as runs of the same
 * field number and added to any collection the target already holds. The field numbers and wire
 * types in each Write must match those in the Read for the same type.
 */
using ProtoBuf.Meta;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using ProtoBuf;
using ProtoBuf.Serializers;
public sealed partial class BitSmasher : TypeModel
{
	/// <summary>
	/// Fills a QuestReward from the reader, or creates one if obj is null; fields 1, 2, 3 and 5 are
	/// 32-bit integers and field 4 is a repeated string list. An empty message still yields a new
	/// default QuestReward through the check after the loop.
	/// </summary>
	private static QuestReward Read(QuestReward obj, ProtoReader source)
	{
		int fieldHeader;
		// ReadFieldHeader returns the number of the next field, and a result of zero or less ends
		// the loop at the end of the current message or sub-item.
		while ((fieldHeader = source.ReadFieldHeader()) > 0)
		{
			int value = default(int);
			if (fieldHeader == 1)
			{
				// The object is created only when a field arrives, so an instance supplied by the
				// caller is reused; NoteObject registers the new instance with the reader.
				if (obj == null)
				{
					obj = new QuestReward();
					ProtoReader.NoteObject(obj, source);
				}
				value = source.ReadInt32();
				obj.gems = value;
			}
			else if (fieldHeader == 2)
			{
				if (obj == null)
				{
					obj = new QuestReward();
					ProtoReader.NoteObject(obj, source);
				}
				value = source.ReadInt32();
				obj.silver = value;
			}
			else if (fieldHeader == 3)
			{
				if (obj == null)
				{
					obj = new QuestReward();
					ProtoReader.NoteObject(obj, source);
				}
				value = source.ReadInt32();
				obj.sparks = value;
			}
			else if (fieldHeader == 4)
			{
				if (obj == null)
				{
					obj = new QuestReward();
					ProtoReader.NoteObject(obj, source);
				}
				List<string> pack = obj.pack;
				List<string> original = pack;
				// An existing list is appended to rather than cleared, so reading into a populated
				// reward adds to its pack entries.
				if (pack == null)
				{
					pack = new List<string>();
				}
				int fieldNumber = source.FieldNumber;
				// Consecutive entries with the same field number are consumed in one pass:
				// TryReadFieldHeader moves on only when the next header matches, so three field-4
				// strings in a row become three Add calls.
				do
				{
					pack.Add(source.ReadString());
				}
				while (source.TryReadFieldHeader(fieldNumber));
				// The property is assigned only when a new list was created here; when the
				// existing list was used, it has already been filled in place.
				List<string> replacement = ((original == pack) ? null : pack);
				if (replacement != null)
				{
					obj.pack = replacement;
				}
			}
			else if (fieldHeader == 5)
			{
				if (obj == null)
				{
					obj = new QuestReward();
					ProtoReader.NoteObject(obj, source);
				}
				obj.cardId = source.ReadInt32();
			}
			else
			{
				if (obj == null)
				{
					obj = new QuestReward();
					ProtoReader.NoteObject(obj, source);
				}
				// Unknown field numbers are skipped, so data that carries extra fields still
				// reads.
				source.SkipField();
			}
		}
		// Covers input with no fields at all: the caller still gets a non-null default instance.
		if (obj == null)
		{
			obj = new QuestReward();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}

	/// <summary>
	/// Writes a QuestProgression as fields 1 to 4: the nested quest data, one length-delimited
	/// record per event progression, the state as a varint and the reward-displayed flag.
	/// </summary>
	private static void Write(QuestProgression obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		// Only the exact type is accepted; a derived instance makes ThrowUnexpectedSubtype throw,
		// so a subclass's extra data is never silently dropped.
		if (type != typeof(QuestProgression))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(QuestProgression), type);
		}
		ClientQuestData questData = obj.QuestData;
		// A null QuestData writes nothing, so on reading the property keeps whatever the target
		// already holds.
		if (questData != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			// The nested message is wrapped in a sub-item token so it is written as a
			// length-delimited block; StartSubItem and EndSubItem must pair up around the nested
			// Write.
			SubItemToken token = ProtoWriter.StartSubItem(questData, dest);
			Write(questData, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		List<QuestEventProgression> eventProgressions = obj.EventProgressions;
		// Each list element becomes its own field-2 record rather than a packed block; a null list
		// writes no field 2 at all.
		if (eventProgressions != null)
		{
			using (List<QuestEventProgression>.Enumerator enumerator = eventProgressions.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					QuestEventProgression current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					SubItemToken itemToken = ProtoWriter.StartSubItem(current, dest);
					Write(current, dest);
					ProtoWriter.EndSubItem(itemToken, dest);
				}
			}
		}
		QuestProgression.ProgressionState state = obj.State;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		// The enum is mapped to fixed wire numbers: New 0, InProgress 1, PendingTurnIn 2, Complete
		// 3, Progressed 4, so Complete is written as varint 3. Any other value throws through
		// ThrowEnumException. This mapping must match the switch in the reader.
		switch (state)
		{
		case QuestProgression.ProgressionState.New:
			ProtoWriter.WriteInt32(0, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, state);
			break;
		case QuestProgression.ProgressionState.InProgress:
			ProtoWriter.WriteInt32(1, dest);
			break;
		case QuestProgression.ProgressionState.PendingTurnIn:
			ProtoWriter.WriteInt32(2, dest);
			break;
		case QuestProgression.ProgressionState.Complete:
			ProtoWriter.WriteInt32(3, dest);
			break;
		case QuestProgression.ProgressionState.Progressed:
			ProtoWriter.WriteInt32(4, dest);
			break;
		}
		bool rewardDisplayed = obj.RewardDisplayed;
		// The flag is always written, false included, unlike the reference-typed fields above.
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(rewardDisplayed, dest);
	}

	/// <summary>
	/// Reads a QuestProgression, merging into obj when one is given and creating one otherwise.
	/// </summary>
	private static QuestProgression Read(QuestProgression obj, ProtoReader source)
	{
		QuestProgression.ProgressionState state = default(QuestProgression.ProgressionState);
		int fieldHeader;
		while ((fieldHeader = source.ReadFieldHeader()) > 0)
		{
			if (fieldHeader == 1)
			{
				if (obj == null)
				{
					obj = new QuestProgression();
					ProtoReader.NoteObject(obj, source);
				}
				ClientQuestData questData = obj.QuestData;
				SubItemToken token = ProtoReader.StartSubItem(source);
				// The existing QuestData is passed in, so incoming fields are merged into it
				// rather than replacing it; the result is assigned only when non-null.
				ClientQuestData readData = Read(questData, source);
				ProtoReader.EndSubItem(token, source);
				if (readData != null)
				{
					obj.QuestData = readData;
				}
			}
			else if (fieldHeader == 2)
			{
				if (obj == null)
				{
					obj = new QuestProgression();
					ProtoReader.NoteObject(obj, source);
				}
				// As with the other lists, an existing event list is extended in place; only a
				// newly created list is assigned back to the property.
				List<QuestEventProgression> eventProgressions = obj.EventProgressions;
				List<QuestEventProgression> original = eventProgressions;
				if (eventProgressions == null)
				{
					eventProgressions = new List<QuestEventProgression>();
				}
				int fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken itemToken = ProtoReader.StartSubItem(source);
					// Each event progression is read with a null target, so every wire record
					// produces a fresh instance appended to the list.
					QuestEventProgression item = Read((QuestEventProgression)null, source);
					ProtoReader.EndSubItem(itemToken, source);
					eventProgressions.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				List<QuestEventProgression> replacement = ((original == eventProgressions) ? null : eventProgressions);
				if (replacement != null)
				{
					obj.EventProgressions = replacement;
				}
			}
			else if (fieldHeader == 3)
			{
				if (obj == null)
				{
					obj = new QuestProgression();
					ProtoReader.NoteObject(obj, source);
				}
				int value = source.ReadInt32();
				// Reverses the writer's mapping; a number outside 0 to 4 throws, so an unknown
				// state value fails the read instead of being stored.
				switch (value)
				{
				case 0:
					state = QuestProgression.ProgressionState.New;
					break;
				case 1:
					state = QuestProgression.ProgressionState.InProgress;
					break;
				case 2:
					state = QuestProgression.ProgressionState.PendingTurnIn;
					break;
				case 3:
					state = QuestProgression.ProgressionState.Complete;
					break;
				case 4:
					state = QuestProgression.ProgressionState.Progressed;
					break;
				default:
					source.ThrowEnumException(typeof(QuestProgression.ProgressionState), value);
					break;
				}
				// The mapped state is stored on every field-3 occurrence, so the last one in the
				// stream wins.
				obj.State = state;
			}
			else if (fieldHeader == 4)
			{
				if (obj == null)
				{
					obj = new QuestProgression();
					ProtoReader.NoteObject(obj, source);
				}
				bool rewardDisplayed = source.ReadBoolean();
				obj.RewardDisplayed = rewardDisplayed;
			}
			else
			{
				if (obj == null)
				{
					obj = new QuestProgression();
					ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
			}
		}
		if (obj == null)
		{
			obj = new QuestProgression();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}

	/// <summary>
	/// Writes a QuestProgress: each progression as its own length-delimited field 1, then the batch
	/// identifier as field 2 when it is not null.
	/// </summary>
	private static void Write(QuestProgress obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		if (type != typeof(QuestProgress))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(QuestProgress), type);
		}
		List<QuestProgression> progression = obj.Progression;
		if (progression != null)
		{
			using (List<QuestProgression>.Enumerator enumerator = progression.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					QuestProgression current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(current, dest);
					Write(current, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		string batchIdentifier = obj.BatchIdentifier;
		if (batchIdentifier != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(batchIdentifier, dest);
		}
	}

	/// <summary>
	/// Reads a QuestProgress into obj or a new instance; field 1 holds repeated progression
	/// messages and field 2 the batch identifier string.
	/// </summary>
	private static QuestProgress Read(QuestProgress obj, ProtoReader source)
	{
		int fieldHeader;
		while ((fieldHeader = source.ReadFieldHeader()) > 0)
		{
			if (fieldHeader == 1)
			{
				if (obj == null)
				{
					obj = new QuestProgress();
					ProtoReader.NoteObject(obj, source);
				}
				List<QuestProgression> progression = obj.Progression;
				List<QuestProgression> original = progression;
				if (progression == null)
				{
					progression = new List<QuestProgression>();
				}
				// Each field-1 record is read as a separate sub-item into a freshly created
				// QuestProgression, and the loop continues while the next header is also field 1.
				int fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					QuestProgression item = Read((QuestProgression)null, source);
					ProtoReader.EndSubItem(token, source);
					progression.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				List<QuestProgression> replacement = ((original == progression) ? null : progression);
				if (replacement != null)
				{
				}
			}
			else if (fieldHeader == 2)
			{
				if (obj == null)
				{
					obj = new QuestProgress();
					ProtoReader.NoteObject(obj, source);
				}
				string text = source.ReadString();
				// A null string leaves the existing batch identifier in place.
				if (text != null)
				{
					obj.BatchIdentifier = text;
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new QuestProgress();
					ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
			}
		}
		if (obj == null)
		{
			obj = new QuestProgress();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}

	/// <summary>
	/// Writes a PurchaseHistorySummary: per-product purchase counts as map entries in field 1,
	/// lifetime cash spend and last cash purchase as 64-bit varints in fields 2 and 3, and product
	/// summaries as map entries in field 4.
	/// </summary>
	private static void Write(PurchaseHistorySummary obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		if (type != typeof(PurchaseHistorySummary))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(PurchaseHistorySummary), type);
		}
		Dictionary<string, int> productPurchaseCounts = obj.ProductPurchaseCounts;
		if (productPurchaseCounts != null)
		{
			// Each dictionary entry is written as a separate length-delimited key/value
			// sub-message through the pair overload of Write; entry order follows the dictionary
			// enumerator.
			using (Dictionary<string, int>.Enumerator enumerator = productPurchaseCounts.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, int> current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					// The pair is a value type, so null is passed to StartSubItem in place of an
					// object instance.
					SubItemToken token = ProtoWriter.StartSubItem(null, dest);
					Write(current, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		long lifetimeCashSpend = obj.LifetimeCashSpend;
		// Both 64-bit values are always written, so zero values also appear on the wire.
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt64(lifetimeCashSpend, dest);
		long lastCashPurchase = obj.LastCashPurchase;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		ProtoWriter.WriteInt64(lastCashPurchase, dest);
		Dictionary<string, ProductSummary> products = obj.Products;
		if (products != null)
		{
			using (Dictionary<string, ProductSummary>.Enumerator productEnumerator = products.GetEnumerator())
			{
				while (productEnumerator.MoveNext())
				{
					KeyValuePair<string, ProductSummary> currentProduct = productEnumerator.Current;
					ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
					SubItemToken productToken = ProtoWriter.StartSubItem(null, dest);
					Write(currentProduct, dest);
					ProtoWriter.EndSubItem(productToken, dest);
				}
			}
		}
	}

	/// <summary>
	/// Reads a PurchaseHistorySummary into obj or a new instance, rebuilding its two dictionaries
	/// from their map-entry records.
	/// </summary>
	private static PurchaseHistorySummary Read(PurchaseHistorySummary obj, ProtoReader source)
	{
		int fieldHeader;
		while ((fieldHeader = source.ReadFieldHeader()) > 0)
		{
			if (fieldHeader == 1)
			{
				if (obj == null)
				{
					obj = new PurchaseHistorySummary();
					ProtoReader.NoteObject(obj, source);
				}
				Dictionary<string, int> counts = obj.ProductPurchaseCounts;
				Dictionary<string, int> original = counts;
				if (counts == null)
				{
					counts = new Dictionary<string, int>();
				}
				int fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					// Each entry is decoded from its own sub-item by the pair overload of Read,
					// starting from a default pair.
					KeyValuePair<string, int> item = Read(default(KeyValuePair<string, int>), source);
					ProtoReader.EndSubItem(token, source);
					// Dictionary.Add throws on a key that is already present, so a repeated key in
					// the stream, or a key already in a reused dictionary, stops the read with an
					// exception.
					counts.Add(item.Key, item.Value);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				Dictionary<string, int> replacement = ((original == counts) ? null : counts);
				if (replacement != null)
				{
					obj.ProductPurchaseCounts = replacement;
				}
			}
			else if (fieldHeader == 2)
			{
				if (obj == null)
				{
					obj = new PurchaseHistorySummary();
					ProtoReader.NoteObject(obj, source);
				}
				long lifetimeCashSpend = source.ReadInt64();
				obj.LifetimeCashSpend = lifetimeCashSpend;
			}
			else if (fieldHeader == 3)
			{
				if (obj == null)
				{
					obj = new PurchaseHistorySummary();
					ProtoReader.NoteObject(obj, source);
				}
				long lastCashPurchase = source.ReadInt64();
				obj.LastCashPurchase = lastCashPurchase;
			}
			else if (fieldHeader == 4)
			{
				if (obj == null)
				{
					obj = new PurchaseHistorySummary();
					ProtoReader.NoteObject(obj, source);
				}
				Dictionary<string, ProductSummary> products = obj.Products;
				Dictionary<string, ProductSummary> originalProducts = products;
				if (products == null)
				{
					products = new Dictionary<string, ProductSummary>();
				}
				int fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					// Product entries follow the same one-entry-per-sub-item pattern as the counts
					// in field 1, with a ProductSummary as the value.
					KeyValuePair<string, ProductSummary> item = Read(default(KeyValuePair<string, ProductSummary>), source);
					ProtoReader.EndSubItem(token, source);
					products.Add(item.Key, item.Value);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				Dictionary<string, ProductSummary> replacement = ((originalProducts == products) ? null : products);
				if (replacement != null)
				{
					obj.Products = replacement;
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new PurchaseHistorySummary();
					ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
			}
		}
		if (obj == null)
		{
			obj = new PurchaseHistorySummary();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}

	/// <summary>
	/// Writes a ProductSummary: the quantity as field 1, the last value as 64-bit field 2, and the
	/// currency dictionary as one map-entry record per pair in field 3.
	/// </summary>
	private static void Write(ProductSummary obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		if (type != typeof(ProductSummary))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ProductSummary), type);
		}
		int qty = obj.Qty;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32(qty, dest);
		long last = obj.Last;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt64(last, dest);
		Dictionary<string, int> currency = obj.Currency;
		if (currency != null)
		{
			using (Dictionary<string, int>.Enumerator enumerator = currency.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, int> current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(null, dest);
					Write(current, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}

	/// <summary>
	/// Reads a ProductSummary; quantity and last value overwrite the stored ones, while currency
	/// entries are added to any dictionary the object already holds.
	/// </summary>
	private static ProductSummary Read(ProductSummary obj, ProtoReader source)
	{
		int fieldHeader;
		while ((fieldHeader = source.ReadFieldHeader()) > 0)
		{
			int value = default(int);
			if (fieldHeader == 1)
			{
				if (obj == null)
				{
					obj = new ProductSummary();
					ProtoReader.NoteObject(obj, source);
				}
				value = source.ReadInt32();
				obj.Qty = value;
			}
			else if (fieldHeader == 2)
			{
				if (obj == null)
				{
					obj = new ProductSummary();
					ProtoReader.NoteObject(obj, source);
				}
				long last = source.ReadInt64();
				obj.Last = last;
			}
			else if (fieldHeader == 3)
			{
				if (obj == null)
				{
					obj = new ProductSummary();
					ProtoReader.NoteObject(obj, source);
				}
				Dictionary<string, int> currency = obj.Currency;
				Dictionary<string, int> original = currency;
				if (currency == null)
				{
					currency = new Dictionary<string, int>();
				}
				int fieldNumber = source.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					KeyValuePair<string, int> item = Read(default(KeyValuePair<string, int>), source);
					ProtoReader.EndSubItem(token, source);
					// A duplicate currency key throws from Dictionary.Add, as in the
					// purchase-count map.
					currency.Add(item.Key, item.Value);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				Dictionary<string, int> replacement = ((original == currency) ? null : currency);
				if (replacement != null)
				{
					obj.Currency = replacement;
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new ProductSummary();
					ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
			}
		}
		if (obj == null)
		{
			obj = new ProductSummary();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}

	/// <summary>
	/// Writes the three PvP integers as varint fields 1 to 3; all three are written even when zero.
	/// </summary>
	private static void Write(PvpData obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		if (type != typeof(PvpData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(PvpData), type);
		}
		int stars = obj.stars;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32(stars, dest);
		int rank = obj.rank;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(rank, dest);
		int streakBonus = obj.streakBonus;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		ProtoWriter.WriteInt32(streakBonus, dest);
	}

	/// <summary>
	/// Reads PvpData; fields 1, 2 and 3 set stars, rank and streakBonus, and a later occurrence of
	/// the same field overwrites the earlier value.
	/// </summary>
	private static PvpData Read(PvpData obj, ProtoReader source)
	{
		int fieldHeader;
		while ((fieldHeader = source.ReadFieldHeader()) > 0)
		{
			int value = default(int);
			if (fieldHeader == 1)
			{
				if (obj == null)
				{
					obj = new PvpData();
					ProtoReader.NoteObject(obj, source);
				}
				value = source.ReadInt32();
				obj.stars = value;
			}
			else if (fieldHeader == 2)
			{
				if (obj == null)
				{
					obj = new PvpData();
					ProtoReader.NoteObject(obj, source);
				}
				value = source.ReadInt32();
				obj.rank = value;
			}
			else if (fieldHeader == 3)
			{
				if (obj == null)
				{
					obj = new PvpData();
					ProtoReader.NoteObject(obj, source);
				}
				value = source.ReadInt32();
				obj.streakBonus = value;
			}
			else
			{
				if (obj == null)
				{
					obj = new PvpData();
					ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
			}
		}
		if (obj == null)
		{
			obj = new PvpData();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}

	/// <summary>
	/// Writes the candidate identities as repeated string fields 1, one per list element, and the
	/// picked identity as field 2 when it is not null.
	/// </summary>
	private static void Write(IdentityReconciliationSelections obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		if (type != typeof(IdentityReconciliationSelections))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(IdentityReconciliationSelections), type);
		}
		List<string> identitiesToPickFrom = obj.IdentitiesToPickFrom;
		if (identitiesToPickFrom != null)
		{
			// List order is kept on the wire, and the reader appends in that same order.
			using (List<string>.Enumerator enumerator = identitiesToPickFrom.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					ProtoWriter.WriteString(current, dest);
				}
			}
		}
		string identityPicked = obj.IdentityPicked;
		if (identityPicked != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(identityPicked, dest);
		}
	}

	/// <summary>
	/// Reads an IdentityReconciliationSelections; candidate strings are appended to any existing
	/// list, and the picked identity replaces the stored one only when a non-null string was read.
	/// </summary>
	private static IdentityReconciliationSelections Read(IdentityReconciliationSelections obj, ProtoReader source)
	{
		int fieldHeader;
		while ((fieldHeader = source.ReadFieldHeader()) > 0)
		{
			if (fieldHeader == 1)
			{
				if (obj == null)
				{
					obj = new IdentityReconciliationSelections();
					ProtoReader.NoteObject(obj, source);
				}
				List<string> identities = obj.IdentitiesToPickFrom;
				List<string> original = identities;
				if (identities == null)
				{
					identities = new List<string>();
				}
				int fieldNumber = source.FieldNumber;
				do
				{
					identities.Add(source.ReadString());
				}
				while (source.TryReadFieldHeader(fieldNumber));
				List<string> replacement = ((original == identities) ? null : identities);
				if (replacement != null)
				{
					obj.IdentitiesToPickFrom = replacement;
				}
			}
			else if (fieldHeader == 2)
			{
				if (obj == null)
				{
					obj = new IdentityReconciliationSelections();
					ProtoReader.NoteObject(obj, source);
				}
				string text = source.ReadString();
				if (text != null)
				{
					obj.IdentityPicked = text;
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new IdentityReconciliationSelections();
					ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
			}
		}
		if (obj == null)
		{
			obj = new IdentityReconciliationSelections();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
}
