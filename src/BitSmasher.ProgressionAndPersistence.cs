/*
 * Converts progression, card-pool, table and persistence records to and from the protocol buffers
 * wire format, using a ProtoWriter and ProtoReader that the caller supplies. Each type has a Write
 * that emits fixed field numbers and a Read that loops over incoming field headers, so the two
 * must keep the same numbers for every type. Nested data is handled by calling the matching
 * overload inside StartSubItem/EndSubItem. This makes the reader walk ProgressionData to
 * ProgressionNodeRecord to NodeWinLossRecord depth first, and SuperBlockTable into its entries.
 * Every method is static, and the only state they share is the reader or writer passed in.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class BitSmasher : ProtoBuf.Meta.TypeModel {
	
	/// <summary>
	/// Fills obj, or a new ModifiableInt when obj is null, from the current message until
	/// ReadFieldHeader returns 0, which marks the end of the current sub-item or stream.
	/// </summary>
	private static BravoNor.Engine.Components.Data.ModifiableInt Read(BravoNor.Engine.Components.Data.ModifiableInt obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					// The instance is created only when the first field arrives, and NoteObject
					// registers it with the reader before anything nested under it is read.
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.Data.ModifiableInt(), source); }
					obj.BaseValue = source.ReadInt32(); continue;
				case 2:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.Data.ModifiableInt(), source); }
					// Field 2 carries repeated IntModifier messages; tmpList1 keeps the original
					// list reference so the code can tell afterward whether a new list had to be
					// made.
					var tmpOption1 = obj.Modifiers;
					var tmpList1 = tmpOption1;
					if(tmpOption1 == null)
					{
						 tmpOption1 = new System.Collections.Generic.List<BravoNor.Engine.Components.Data.IntModifier>();
					}
					int tmpField1 = source.FieldNumber;
					// Each element is its own length-delimited sub-item. StartSubItem bounds the
					// nested Read to that element's bytes, and EndSubItem returns the reader to
					// the outer message. TryReadFieldHeader continues only while the next header
					// has the same field number, so adjacent elements are read here, while a
					// later, non-adjacent field 2 re-enters this case.
					do { ProtoBuf.SubItemToken tmpToken1 = ProtoBuf.ProtoReader.StartSubItem(source); var tmpItem1 = Read(default(BravoNor.Engine.Components.Data.IntModifier), source); ProtoBuf.ProtoReader.EndSubItem(tmpToken1, source); tmpOption1.Add(tmpItem1); } while (source.TryReadFieldHeader(tmpField1));
					tmpList1 = object.ReferenceEquals(tmpList1, tmpOption1) ? null : tmpOption1;
					if (!object.ReferenceEquals(tmpList1, null)) {  }
				continue;
			}
			// Unknown field numbers are skipped rather than rejected, so a message with extra
			// fields still loads; obj is created first so it is not null afterward.
			if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.Data.ModifiableInt(), source); }
			source.SkipField();
		}
		// A message with no fields, such as a zero-length sub-item, still yields a new default
		// instance, so this Read never returns null.
		if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.Data.ModifiableInt(), source); }
		return obj;
	}
	
	/// <summary>
	/// Writes EntityId as field 1 and Guid as field 2, both as varints. For example, EntityId 3 and
	/// Guid 300 give the bytes 08 03 10 AC 02: 0x08 is (1 &lt;&lt; 3) | 0, 0x10 is (2 &lt;&lt; 3) |
	/// 0, and 300 splits into 7-bit groups 0x2C with a continuation bit (0xAC) followed by 0x02.
	/// </summary>
	private static void Write(BravoNor.Engine.Components.Data.CardPoolEntry obj, ProtoBuf.ProtoWriter dest)
	{
		// Only the exact type is accepted, and a subclass instance makes ThrowUnexpectedSubtype
		// throw; obj must not be null, because GetType is called on it.
		if (obj.GetType() != typeof(BravoNor.Engine.Components.Data.CardPoolEntry)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.Data.CardPoolEntry), obj.GetType()); }
		var tmp0 = obj.EntityId;
		// Both fields are written unconditionally, so a zero value still costs two bytes. A
		// negative int32 written as a varint takes ten bytes.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp0, dest);
		var tmp1 = obj.Guid;
		ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp1, dest);
	}
	
	/// <summary>
	/// Mirrors the CardPoolEntry Write: field 1 goes to EntityId and field 2 to Guid, and a field
	/// absent from the stream leaves whatever value the constructor set.
	/// </summary>
	private static BravoNor.Engine.Components.Data.CardPoolEntry Read(BravoNor.Engine.Components.Data.CardPoolEntry obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.Data.CardPoolEntry(), source); }
					obj.EntityId = source.ReadInt32(); continue;
				case 2:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.Data.CardPoolEntry(), source); }
					obj.Guid = source.ReadInt32(); continue;
			}
			if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.Data.CardPoolEntry(), source); }
			source.SkipField();
		}
		if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.Data.CardPoolEntry(), source); }
		return obj;
	}
	
	/// <summary>
	/// Writes each TableEntries element as a separate field 1 with wire type String (header byte
	/// 0x0A), each followed by its length prefix. A null or empty list writes nothing, so Read then
	/// leaves TableEntries as the constructor set it.
	/// </summary>
	private static void Write(BravoNor.Engine.Components.SuperBlockTable obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(BravoNor.Engine.Components.SuperBlockTable)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.SuperBlockTable), obj.GetType()); }
		var tmp0Range = obj.TableEntries;
		if(tmp0Range != null){foreach(var tmp0 in tmp0Range)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
			// The entry itself is passed to StartSubItem, unlike the dictionary writers below,
			// which pass null for their KeyValuePair structs.
			ProtoBuf.SubItemToken tmpToken1 = ProtoBuf.ProtoWriter.StartSubItem(tmp0, dest);
			Write(tmp0, dest);
			ProtoBuf.ProtoWriter.EndSubItem(tmpToken1, dest);
		}}
	}
	
	/// <summary>
	/// Rebuilds a SuperBlockTable by reading each field 1 sub-item through the SuperBlockTableEntry
	/// overload and collecting the entries into a list.
	/// </summary>
	private static BravoNor.Engine.Components.SuperBlockTable Read(BravoNor.Engine.Components.SuperBlockTable obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.SuperBlockTable(), source); }
					// If TableEntries already holds a list, the entries are appended to it in
					// place; otherwise a new list is built here.
					var tmpOption1 = obj.TableEntries;
					var tmpList1 = tmpOption1;
					if(tmpOption1 == null)
					{
						 tmpOption1 = new System.Collections.Generic.List<BravoNor.Engine.Components.SuperBlockTableEntry>();
					}
					int tmpField1 = source.FieldNumber;
					do { ProtoBuf.SubItemToken tmpToken1 = ProtoBuf.ProtoReader.StartSubItem(source); var tmpItem1 = Read(default(BravoNor.Engine.Components.SuperBlockTableEntry), source); ProtoBuf.ProtoReader.EndSubItem(tmpToken1, source); tmpOption1.Add(tmpItem1); } while (source.TryReadFieldHeader(tmpField1));
					// tmpList1 ends up null when the existing list was reused, so nothing is
					// reassigned. It ends up as the new list only when one had to be created, and
					// that list is then stored on obj.
					tmpList1 = object.ReferenceEquals(tmpList1, tmpOption1) ? null : tmpOption1;
					if (!object.ReferenceEquals(tmpList1, null)) { obj.TableEntries = tmpList1; }
				continue;
			}
			if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.SuperBlockTable(), source); }
			source.SkipField();
		}
		if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.SuperBlockTable(), source); }
		return obj;
	}
	
	/// <summary>
	/// RngWeight goes out as field 1 and ChargeAmount as field 2, each as a plain varint with no
	/// zigzag encoding.
	/// </summary>
	private static void Write(BravoNor.Engine.Components.SuperBlockTableEntry obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(BravoNor.Engine.Components.SuperBlockTableEntry)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Components.SuperBlockTableEntry), obj.GetType()); }
		var tmp0 = obj.RngWeight;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp0, dest);
		var tmp1 = obj.ChargeAmount;
		ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp1, dest);
	}
	
	/// <summary>
	/// Field numbers match the SuperBlockTableEntry Write: 1 sets RngWeight and 2 sets
	/// ChargeAmount, and fields may arrive in either order.
	/// </summary>
	private static BravoNor.Engine.Components.SuperBlockTableEntry Read(BravoNor.Engine.Components.SuperBlockTableEntry obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.SuperBlockTableEntry(), source); }
					obj.RngWeight = source.ReadInt32(); continue;
				case 2:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.SuperBlockTableEntry(), source); }
					obj.ChargeAmount = source.ReadInt32(); continue;
			}
			if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.SuperBlockTableEntry(), source); }
			source.SkipField();
		}
		if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Components.SuperBlockTableEntry(), source); }
		return obj;
	}
	
	/// <summary>
	/// Wins is field 1 and Losses is field 2. For example, Wins 3 and Losses 300 encode as 08 03 10
	/// AC 02, five bytes in all.
	/// </summary>
	private static void Write(BravoNor.Engine.Data.NodeWinLossRecord obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(BravoNor.Engine.Data.NodeWinLossRecord)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Data.NodeWinLossRecord), obj.GetType()); }
		var tmp0 = obj.Wins;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp0, dest);
		var tmp1 = obj.Losses;
		ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp1, dest);
	}
	
	/// <summary>
	/// Reads Wins and Losses back by field number; a record that carries only field 2 returns with
	/// Wins left at its constructor value.
	/// </summary>
	private static BravoNor.Engine.Data.NodeWinLossRecord Read(BravoNor.Engine.Data.NodeWinLossRecord obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.NodeWinLossRecord(), source); }
					obj.Wins = source.ReadInt32(); continue;
				case 2:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.NodeWinLossRecord(), source); }
					obj.Losses = source.ReadInt32(); continue;
			}
			if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.NodeWinLossRecord(), source); }
			source.SkipField();
		}
		if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.NodeWinLossRecord(), source); }
		return obj;
	}
	
	/// <summary>
	/// Each NodeRecords pair is written as its own field 1 sub-item through the KeyValuePair
	/// overload, in the dictionary's enumeration order; a null dictionary writes nothing.
	/// </summary>
	private static void Write(BravoNor.Engine.Data.ProgressionNodeRecord obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(BravoNor.Engine.Data.ProgressionNodeRecord)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Data.ProgressionNodeRecord), obj.GetType()); }
		var tmp0Range = obj.NodeRecords;
		if(tmp0Range != null){foreach(var tmp0 in tmp0Range)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
			// null is passed because the item is a KeyValuePair struct rather than a tracked
			// object.
			ProtoBuf.SubItemToken tmpToken1 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
			Write(tmp0, dest);
			ProtoBuf.ProtoWriter.EndSubItem(tmpToken1, dest);
		}}
	}
	
	/// <summary>
	/// Rebuilds NodeRecords from consecutive field 1 sub-items, each decoded by the
	/// KeyValuePair&lt;int, NodeWinLossRecord&gt; overload.
	/// </summary>
	private static BravoNor.Engine.Data.ProgressionNodeRecord Read(BravoNor.Engine.Data.ProgressionNodeRecord obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.ProgressionNodeRecord(), source); }
					var tmpOption1 = obj.NodeRecords;
					var tmpList1 = tmpOption1;
					if(tmpOption1 == null)
					{
						 tmpOption1 = new System.Collections.Generic.Dictionary<int, BravoNor.Engine.Data.NodeWinLossRecord>();
					}
					int tmpField1 = source.FieldNumber;
					// Pairs are added through ICollection<KeyValuePair>.Add, which on a Dictionary
					// throws ArgumentException for a key already present. A stream that repeats a
					// key, or a key already in an existing NodeRecords, therefore fails the load
					// instead of overwriting.
					do { ProtoBuf.SubItemToken tmpToken1 = ProtoBuf.ProtoReader.StartSubItem(source); var tmpItem1 = Read(default(System.Collections.Generic.KeyValuePair<int, BravoNor.Engine.Data.NodeWinLossRecord>), source); ProtoBuf.ProtoReader.EndSubItem(tmpToken1, source); ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, BravoNor.Engine.Data.NodeWinLossRecord>>)tmpOption1).Add(tmpItem1); } while (source.TryReadFieldHeader(tmpField1));
					tmpList1 = object.ReferenceEquals(tmpList1, tmpOption1) ? null : tmpOption1;
					if (!object.ReferenceEquals(tmpList1, null)) {  }
				continue;
			}
			if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.ProgressionNodeRecord(), source); }
			source.SkipField();
		}
		if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.ProgressionNodeRecord(), source); }
		return obj;
	}
	
	/// <summary>
	/// This is the outermost level of the progression data: each pair holds a
	/// ProgressionNodeRecord, which nests its own NodeWinLossRecord pairs, so one element here
	/// produces three levels of length-prefixed sub-items.
	/// </summary>
	private static void Write(BravoNor.Engine.Data.ProgressionData obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(BravoNor.Engine.Data.ProgressionData)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Data.ProgressionData), obj.GetType()); }
		var tmp0Range = obj.ProgressionNodeRecords;
		if(tmp0Range != null){foreach(var tmp0 in tmp0Range)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
			ProtoBuf.SubItemToken tmpToken1 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
			Write(tmp0, dest);
			ProtoBuf.ProtoWriter.EndSubItem(tmpToken1, dest);
		}}
	}
	
	/// <summary>
	/// Reads the outer dictionary; each pair's value is filled by the ProgressionNodeRecord
	/// overload while the reader is bounded to that pair's bytes.
	/// </summary>
	private static BravoNor.Engine.Data.ProgressionData Read(BravoNor.Engine.Data.ProgressionData obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.ProgressionData(), source); }
					var tmpOption1 = obj.ProgressionNodeRecords;
					var tmpList1 = tmpOption1;
					if(tmpOption1 == null)
					{
						 tmpOption1 = new System.Collections.Generic.Dictionary<int, BravoNor.Engine.Data.ProgressionNodeRecord>();
					}
					int tmpField1 = source.FieldNumber;
					// The duplicate-key rule of Dictionary.Add also applies here, and any
					// exception from the nested reads passes straight out of this method.
					do { ProtoBuf.SubItemToken tmpToken1 = ProtoBuf.ProtoReader.StartSubItem(source); var tmpItem1 = Read(default(System.Collections.Generic.KeyValuePair<int, BravoNor.Engine.Data.ProgressionNodeRecord>), source); ProtoBuf.ProtoReader.EndSubItem(tmpToken1, source); ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, BravoNor.Engine.Data.ProgressionNodeRecord>>)tmpOption1).Add(tmpItem1); } while (source.TryReadFieldHeader(tmpField1));
					tmpList1 = object.ReferenceEquals(tmpList1, tmpOption1) ? null : tmpOption1;
					if (!object.ReferenceEquals(tmpList1, null)) {  }
				continue;
			}
			if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.ProgressionData(), source); }
			source.SkipField();
		}
		if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.ProgressionData(), source); }
		return obj;
	}
	
	/// <summary>
	/// Writes SpkiHashCacheRecords as repeated field 1 pairs of two strings, using the same framing
	/// as the int-keyed dictionaries.
	/// </summary>
	private static void Write(BravoNor.Engine.Data.SpkiHashCache obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(BravoNor.Engine.Data.SpkiHashCache)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Data.SpkiHashCache), obj.GetType()); }
		var tmp0Range = obj.SpkiHashCacheRecords;
		if(tmp0Range != null){foreach(var tmp0 in tmp0Range)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
			ProtoBuf.SubItemToken tmpToken1 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
			Write(tmp0, dest);
			ProtoBuf.ProtoWriter.EndSubItem(tmpToken1, dest);
		}}
	}
	
	/// <summary>
	/// Reads string-to-string pairs into SpkiHashCacheRecords, creating a Dictionary&lt;string,
	/// string&gt; only when the property is null.
	/// </summary>
	private static BravoNor.Engine.Data.SpkiHashCache Read(BravoNor.Engine.Data.SpkiHashCache obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.SpkiHashCache(), source); }
					var tmpOption1 = obj.SpkiHashCacheRecords;
					var tmpList1 = tmpOption1;
					if(tmpOption1 == null)
					{
						 tmpOption1 = new System.Collections.Generic.Dictionary<string, string>();
					}
					int tmpField1 = source.FieldNumber;
					// Adjacent pairs are read in one pass; a repeated key makes Add throw.
					do { ProtoBuf.SubItemToken tmpToken1 = ProtoBuf.ProtoReader.StartSubItem(source); var tmpItem1 = Read(default(System.Collections.Generic.KeyValuePair<string, string>), source); ProtoBuf.ProtoReader.EndSubItem(tmpToken1, source); ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, string>>)tmpOption1).Add(tmpItem1); } while (source.TryReadFieldHeader(tmpField1));
					tmpList1 = object.ReferenceEquals(tmpList1, tmpOption1) ? null : tmpOption1;
					if (!object.ReferenceEquals(tmpList1, null)) {  }
				continue;
			}
			if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.SpkiHashCache(), source); }
			source.SkipField();
		}
		if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Data.SpkiHashCache(), source); }
		return obj;
	}
	
	/// <summary>
	/// Writes three varints: FunnelVersion as field 1 (header 0x08), LastCompletedFunnelEvent as
	/// field 2 (0x10) and TimeSpentSoFarOnCurrentEvent as field 3 (0x18, which is (3 &lt;&lt; 3) |
	/// 0).
	/// </summary>
	private static void Write(BravoNor.Engine.Utilities.FunnelPersistence obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(BravoNor.Engine.Utilities.FunnelPersistence)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Utilities.FunnelPersistence), obj.GetType()); }
		var tmp0 = obj.FunnelVersion;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp0, dest);
		var tmp1 = obj.LastCompletedFunnelEvent;
		ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp1, dest);
		var tmp2 = obj.TimeSpentSoFarOnCurrentEvent;
		ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp2, dest);
	}
	
	/// <summary>
	/// Each case assigns one property, so the three fields can arrive in any order, and a field
	/// that is missing keeps its constructor value.
	/// </summary>
	private static BravoNor.Engine.Utilities.FunnelPersistence Read(BravoNor.Engine.Utilities.FunnelPersistence obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Utilities.FunnelPersistence(), source); }
					obj.FunnelVersion = source.ReadInt32(); continue;
				case 2:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Utilities.FunnelPersistence(), source); }
					obj.LastCompletedFunnelEvent = source.ReadInt32(); continue;
				case 3:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Utilities.FunnelPersistence(), source); }
					obj.TimeSpentSoFarOnCurrentEvent = source.ReadInt32(); continue;
			}
			if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Utilities.FunnelPersistence(), source); }
			source.SkipField();
		}
		if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Utilities.FunnelPersistence(), source); }
		return obj;
	}
	
	/// <summary>
	/// UIBehaviorEntrySource is field 1, UIBehaviorType is field 2 and TimeSpentSoFarOnCurrentEvent
	/// is field 3. Each value is cast to int before writing, so it is stored as a 32-bit varint.
	/// </summary>
	private static void Write(BravoNor.Engine.Utilities.UIBehaviorProgressPersistence obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(BravoNor.Engine.Utilities.UIBehaviorProgressPersistence)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BravoNor.Engine.Utilities.UIBehaviorProgressPersistence), obj.GetType()); }
		var tmp0 = obj.UIBehaviorEntrySource;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp0, dest);
		var tmp1 = obj.UIBehaviorType;
		ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp1, dest);
		var tmp2 = obj.TimeSpentSoFarOnCurrentEvent;
		ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)tmp2, dest);
	}
	
	/// <summary>
	/// The field numbers mirror the UIBehaviorProgressPersistence Write; unknown fields are
	/// skipped, and an empty message still returns a new instance.
	/// </summary>
	private static BravoNor.Engine.Utilities.UIBehaviorProgressPersistence Read(BravoNor.Engine.Utilities.UIBehaviorProgressPersistence obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Utilities.UIBehaviorProgressPersistence(), source); }
					obj.UIBehaviorEntrySource = source.ReadInt32(); continue;
				case 2:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Utilities.UIBehaviorProgressPersistence(), source); }
					obj.UIBehaviorType = source.ReadInt32(); continue;
				case 3:
					if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Utilities.UIBehaviorProgressPersistence(), source); }
					obj.TimeSpentSoFarOnCurrentEvent = source.ReadInt32(); continue;
			}
			if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Utilities.UIBehaviorProgressPersistence(), source); }
			source.SkipField();
		}
		if(obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new BravoNor.Engine.Utilities.UIBehaviorProgressPersistence(), source); }
		return obj;
	}
}
