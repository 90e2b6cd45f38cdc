/*
 * Converts a set of game component types to and from the protobuf wire format through
 * protobuf-net's ProtoWriter and ProtoReader, with a static Write and Read overload per type. Each
 * Write checks that the object's runtime type is the declared one, then emits its fields in
 * field-number order. Child objects such as ModifiableInt, SuperBlockTable and CardPoolEntry are
 * nested as length-prefixed sub-items and handled by their own overloads. Each Read loops over
 * field headers, fills a supplied or newly created instance, and skips any field number it does
 * not know. Because the overloads call one another for nested types, every nested call sits
 * between a matching StartSubItem and EndSubItem.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using ProtoBuf;

public sealed partial class BitSmasher : global::ProtoBuf.Meta.TypeModel {

	/// <summary>
	/// Repeated ints are written unpacked, with one header per element. For CardIds [3, 7] the
	/// bytes are 08 03 08 07, where 08 means field 1 with the varint wire type. A null list and an
	/// empty list both write nothing, so a reader cannot tell them apart.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.OneTimeEffectZone obj, global::ProtoBuf.ProtoWriter dest)
	{
		// Only the exact type passes this check, and an instance of a subclass makes
		// ThrowUnexpectedSubtype throw. Calling GetType on a null obj throws
		// NullReferenceException, so callers must pass a non-null instance.
		if (obj.GetType() != typeof(OneTimeEffectZone))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(OneTimeEffectZone), obj.GetType());
		}
		List<int> lstField1 = obj.CardIds;
		if (lstField1 != null)
		{
			List<int> listField1Local = lstField1;
			foreach(int itemField1Local in listField1Local){
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(itemField1Local, dest);
			}
		}
	}

	/// <summary>
	/// obj may be null. In that case the instance is created on the first field read, or after the
	/// loop if the message is empty, so Read never returns null. A non-null instance is updated in
	/// place.
	/// </summary>
	private static OneTimeEffectZone Read(OneTimeEffectZone obj, ProtoReader source)
	{
		int field;
		// ReadFieldHeader returns zero at the end of the current message or sub-item, which ends
		// the loop.
		while ((field = source.ReadFieldHeader()) > 0)
		switch (field)
		{
		case 1: {
			// NoteObject registers the new instance with the reader as soon as it is created,
			// before any of its fields are set.
			if (obj == null) ProtoReader.NoteObject(obj = new OneTimeEffectZone(), source);
			List<int> arrFieldLocal1 = obj.CardIds;
			List<int> lstFieldLocal1 = arrFieldLocal1;
			if (arrFieldLocal1 == null)
				arrFieldLocal1 = new List<int>();
			// Both encodings are accepted. Unpacked elements each carry their own varint header,
			// while a packed run arrives as one length-delimited block with the String wire type.
			// The packed bytes 0A 02 03 07 decode to the same [3, 7] as the 08 03 08 07 that Write
			// emits.
			if (source.WireType != global::ProtoBuf.WireType.String)
			{
				int fieldNumber = source.FieldNumber;
				// TryReadFieldHeader consumes the next header only if it has this same field
				// number. This lets a run of unpacked elements be read in one pass, and any other
				// field is left for the outer loop.
				do
				{
					arrFieldLocal1.Add(source.ReadInt32());
				}
				while(source.TryReadFieldHeader(fieldNumber));
			}
			else
			{
				global::ProtoBuf.SubItemToken subToken = ProtoReader.StartSubItem(source);
				// HasSubValue stays true until the packed block's declared length is used up.
				// EndSubItem then returns the reader to the enclosing message.
				while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
				{
					arrFieldLocal1.Add(source.ReadInt32());
				}
				ProtoReader.EndSubItem(subToken, source);
			}
			lstFieldLocal1 = (object) lstFieldLocal1 == (object) arrFieldLocal1 ? null : arrFieldLocal1;
			if (lstFieldLocal1 != null) { }
			break;
		}
		default: {
			if (obj == null) ProtoReader.NoteObject(obj = new OneTimeEffectZone(), source);
			// Unknown field numbers are skipped rather than rejected, so data that carries extra
			// fields still loads.
			source.SkipField();
			break;
		}
		}
		if (obj == null) ProtoReader.NoteObject(obj = new OneTimeEffectZone(), source);
		return obj;
	}

	/// <summary>
	/// Uses the same unpacked int-list encoding as OneTimeEffectZone, here for OneTimeEffectZoneIds
	/// under field 1.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.OneTimeEffectZoneElement obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(OneTimeEffectZoneElement))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(OneTimeEffectZoneElement), obj.GetType());
		}
		List<int> lstField1 = obj.OneTimeEffectZoneIds;
		if (lstField1 != null)
		{
			List<int> listField1Local = lstField1;
			foreach(int itemField1Local in listField1Local){
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(itemField1Local, dest);
			}
		}
	}

	/// <summary>
	/// Mirrors the OneTimeEffectZone reader and accepts field 1 in packed or unpacked form.
	/// </summary>
	private static OneTimeEffectZoneElement Read(OneTimeEffectZoneElement obj, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		switch (field)
		{
		case 1: {
			if (obj == null) ProtoReader.NoteObject(obj = new OneTimeEffectZoneElement(), source);
			List<int> arrFieldLocal1 = obj.OneTimeEffectZoneIds;
			List<int> lstFieldLocal1 = arrFieldLocal1;
			if (arrFieldLocal1 == null)
				arrFieldLocal1 = new List<int>();
			if (source.WireType != global::ProtoBuf.WireType.String)
			{
				int fieldNumber = source.FieldNumber;
				do
				{
					arrFieldLocal1.Add(source.ReadInt32());
				}
				while(source.TryReadFieldHeader(fieldNumber));
			}
			else
			{
				global::ProtoBuf.SubItemToken subToken = ProtoReader.StartSubItem(source);
				while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
				{
					arrFieldLocal1.Add(source.ReadInt32());
				}
				ProtoReader.EndSubItem(subToken, source);
			}
			lstFieldLocal1 = (object) lstFieldLocal1 == (object) arrFieldLocal1 ? null : arrFieldLocal1;
			if (lstFieldLocal1 != null) { }
			break;
		}
		default: {
			if (obj == null) ProtoReader.NoteObject(obj = new OneTimeEffectZoneElement(), source);
			source.SkipField();
			break;
		}
		}
		if (obj == null) ProtoReader.NoteObject(obj = new OneTimeEffectZoneElement(), source);
		return obj;
	}

	private static void Write(global::BravoNor.Engine.Components.OrderedCardPool obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(OrderedCardPool))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(OrderedCardPool), obj.GetType());
		}
		List<CardPoolEntry> lstField1 = obj.Entries;
		if (lstField1 != null)
		{
			List<CardPoolEntry> listField1Local = lstField1;
			foreach(CardPoolEntry itemField1Local in listField1Local){
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				// Each entry becomes its own field-1 record whose payload is a length-prefixed
				// sub-message. StartSubItem and EndSubItem mark where the entry's bytes begin and
				// end, so the order Start, Write, End must be kept for the reader to find the
				// entry's end.
				SubItemToken subToken = ProtoWriter.StartSubItem(itemField1Local, dest);
				Write(itemField1Local, dest);
				ProtoWriter.EndSubItem(subToken, dest);
			}
		}
	}

	private static OrderedCardPool Read(OrderedCardPool obj, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		switch (field)
		{
		case 1: {
			if (obj == null) ProtoReader.NoteObject(obj = new OrderedCardPool(), source);
			List<CardPoolEntry> arrFieldLocal1 = obj.Entries;
			List<CardPoolEntry> lstFieldLocal1 = arrFieldLocal1;
			if (arrFieldLocal1 == null)
				arrFieldLocal1 = new List<CardPoolEntry>();
			// Entries only ever arrive as sub-messages, so unlike the int lists there is no packed
			// branch.
			int fieldNumber = source.FieldNumber;
			do
			{
				global::ProtoBuf.SubItemToken subToken = ProtoReader.StartSubItem(source);
				// Each entry is read starting from default rather than from an existing element.
				// As a result, every record adds a new entry instead of updating an old one.
				CardPoolEntry entryLocal1 = Read(default(CardPoolEntry), source);
				ProtoReader.EndSubItem(subToken, source);
				arrFieldLocal1.Add(entryLocal1);
			}
			while(source.TryReadFieldHeader(fieldNumber));
			lstFieldLocal1 = (object) lstFieldLocal1 == (object) arrFieldLocal1 ? null : arrFieldLocal1;
			if (lstFieldLocal1 != null) { }
			break;
		}
		default: {
			if (obj == null) ProtoReader.NoteObject(obj = new OrderedCardPool(), source);
			source.SkipField();
			break;
		}
		}
		if (obj == null) ProtoReader.NoteObject(obj = new OrderedCardPool(), source);
		return obj;
	}

	private static void Write(global::BravoNor.Engine.Components.Owner obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(Owner))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Owner), obj.GetType());
		}
		int fldField1 = obj.OwnerId;
		// OwnerId is written even when it is zero, so 0 becomes 08 00. Under the int32 varint
		// rules a negative id takes the ten-byte sign-extended form.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32(fldField1, dest);
	}

	private static Owner Read(Owner obj, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		switch (field)
		{
		case 1: {
			if (obj == null) ProtoReader.NoteObject(obj = new Owner(), source);
			// If field 1 appears more than once, each read overwrites the previous value, so the
			// last one wins.
			obj.OwnerId = source.ReadInt32();
			break;
		}
		default: {
			if (obj == null) ProtoReader.NoteObject(obj = new Owner(), source);
			source.SkipField();
			break;
		}
		}
		if (obj == null) ProtoReader.NoteObject(obj = new Owner(), source);
		return obj;
	}

	/// <summary>
	/// Uses the same single-int layout as Owner, with Count under field 1.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.SunCoins obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(SunCoins))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SunCoins), obj.GetType());
		}
		int fldField1 = obj.Count;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32(fldField1, dest);
	}

	private static SunCoins Read(SunCoins obj, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		switch (field)
		{
		case 1: {
			if (obj == null) ProtoReader.NoteObject(obj = new SunCoins(), source);
			obj.Count = source.ReadInt32();
			break;
		}
		default: {
			if (obj == null) ProtoReader.NoteObject(obj = new SunCoins(), source);
			source.SkipField();
			break;
		}
		}
		if (obj == null) ProtoReader.NoteObject(obj = new SunCoins(), source);
		return obj;
	}

	private static void Write(global::BravoNor.Engine.Components.SunCost obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(SunCost))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SunCost), obj.GetType());
		}
		global::BravoNor.Engine.Components.Data.ModifiableInt objField4 = obj.SunCostValue;
		// A null SunCostValue writes nothing, and the reader then leaves the property as it was.
		if (objField4 != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			SubItemToken subToken = ProtoWriter.StartSubItem(objField4, dest);
			Write(objField4, dest);
			ProtoWriter.EndSubItem(subToken, dest);
		}
	}

	private static SunCost Read(SunCost obj, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		switch (field)
		{
		case 1: {
			if (obj == null) ProtoReader.NoteObject(obj = new SunCost(), source);
			global::BravoNor.Engine.Components.Data.ModifiableInt objFieldLocal1 = obj.SunCostValue;
			global::ProtoBuf.SubItemToken subToken = ProtoReader.StartSubItem(source);
			// The current SunCostValue is passed to the ModifiableInt reader. The result is stored
			// back only when it is non-null.
			global::BravoNor.Engine.Components.Data.ModifiableInt objLocal1 = Read(objFieldLocal1, source);
			ProtoReader.EndSubItem(subToken, source);
			if (objLocal1 != null) obj.SunCostValue = objLocal1;
			break;
		}
		default: {
			if (obj == null) ProtoReader.NoteObject(obj = new SunCost(), source);
			source.SkipField();
			break;
		}
		}
		if (obj == null) ProtoReader.NoteObject(obj = new SunCost(), source);
		return obj;
	}

	private static void Write(global::BravoNor.Engine.Components.SunCounter obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(SunCounter))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SunCounter), obj.GetType());
		}
		global::BravoNor.Engine.Components.Data.ModifiableInt objField11 = obj.Amount;
		if (objField11 != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			SubItemToken subToken = ProtoWriter.StartSubItem(objField11, dest);
			Write(objField11, dest);
			ProtoWriter.EndSubItem(subToken, dest);
		}
		// AmountUsed follows the optional nested Amount and is always written as field 2, even
		// when it is zero.
		int fldField2 = obj.AmountUsed;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(fldField2, dest);
	}

	private static SunCounter Read(SunCounter obj, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		switch (field)
		{
		case 1: {
			if (obj == null) ProtoReader.NoteObject(obj = new SunCounter(), source);
			global::BravoNor.Engine.Components.Data.ModifiableInt objField13 = obj.Amount;
			global::ProtoBuf.SubItemToken subToken = ProtoReader.StartSubItem(source);
			global::BravoNor.Engine.Components.Data.ModifiableInt objLocal3 = Read(objField13, source);
			ProtoReader.EndSubItem(subToken, source);
			if (objLocal3 != null) { }
			break;
		}
		case 2: {
			if (obj == null) ProtoReader.NoteObject(obj = new SunCounter(), source);
			obj.AmountUsed = source.ReadInt32();
			break;
		}
		default: {
			if (obj == null) ProtoReader.NoteObject(obj = new SunCounter(), source);
			source.SkipField();
			break;
		}
		}
		if (obj == null) ProtoReader.NoteObject(obj = new SunCounter(), source);
		return obj;
	}

	private static void Write(global::BravoNor.Engine.Components.SuperBlocker obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(SuperBlocker))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SuperBlocker), obj.GetType());
		}
		global::BravoNor.Engine.Components.SuperBlockTable objField6 = obj.SuperBlockTable;
		if (objField6 != null)
		{
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			SubItemToken subToken = ProtoWriter.StartSubItem(objField6, dest);
			Write(objField6, dest);
			ProtoWriter.EndSubItem(subToken, dest);
		}
		// The three ints after the optional table are always written, in the order 2, 3, 4. For
		// HealthThreshold 5, MeterValue 0 and MeterMax 10, the tail of the message is 10 05 18 00
		// 20 0A.
		int fldField2 = obj.HealthThreshold;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(fldField2, dest);
		int fldField3 = obj.MeterValue;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		ProtoWriter.WriteInt32(fldField3, dest);
		int fldField4 = obj.MeterMax;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
		ProtoWriter.WriteInt32(fldField4, dest);
	}

	private static SuperBlocker Read(SuperBlocker obj, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		switch (field)
		{
		case 1: {
			if (obj == null) ProtoReader.NoteObject(obj = new SuperBlocker(), source);
			global::BravoNor.Engine.Components.SuperBlockTable objField13 = obj.SuperBlockTable;
			global::ProtoBuf.SubItemToken subToken = ProtoReader.StartSubItem(source);
			global::BravoNor.Engine.Components.SuperBlockTable objLocal7 = Read(objField13, source);
			ProtoReader.EndSubItem(subToken, source);
			// As in SunCost, a non-null result from the nested reader replaces the SuperBlockTable
			// property.
			if (objLocal7 != null) obj.SuperBlockTable = objLocal7;
			break;
		}
		case 2: {
			if (obj == null) ProtoReader.NoteObject(obj = new SuperBlocker(), source);
			obj.HealthThreshold = source.ReadInt32();
			break;
		}
		case 3: {
			if (obj == null) ProtoReader.NoteObject(obj = new SuperBlocker(), source);
			obj.MeterValue = source.ReadInt32();
			break;
		}
		case 4: {
			if (obj == null) ProtoReader.NoteObject(obj = new SuperBlocker(), source);
			obj.MeterMax = source.ReadInt32();
			break;
		}
		default: {
			if (obj == null) ProtoReader.NoteObject(obj = new SuperBlocker(), source);
			source.SkipField();
			break;
		}
		}
		if (obj == null) ProtoReader.NoteObject(obj = new SuperBlocker(), source);
		return obj;
	}

	private static void Write(global::BravoNor.Engine.Components.SuperpowerPool obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(SuperpowerPool))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SuperpowerPool), obj.GetType());
		}
		bool fldField1 = obj.ShuffleAtStartOfGame;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		// WriteBoolean emits the varint 1 for true and 0 for false. The flag is written even when
		// it is false.
		ProtoWriter.WriteBoolean(fldField1, dest);
	}

	private static SuperpowerPool Read(SuperpowerPool obj, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		switch (field)
		{
		case 1: {
			if (obj == null) ProtoReader.NoteObject(obj = new SuperpowerPool(), source);
			obj.ShuffleAtStartOfGame = source.ReadBoolean();
			break;
		}
		default: {
			if (obj == null) ProtoReader.NoteObject(obj = new SuperpowerPool(), source);
			source.SkipField();
			break;
		}
		}
		if (obj == null) ProtoReader.NoteObject(obj = new SuperpowerPool(), source);
		return obj;
	}

	/// <summary>
	/// Uses the same single-int layout as Owner, with SuperpowerPoolEntityId under field 1.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.SuperpowerPoolAssociation obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(SuperpowerPoolAssociation))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SuperpowerPoolAssociation), obj.GetType());
		}
		int fldField1 = obj.SuperpowerPoolEntityId;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32(fldField1, dest);
	}

	private static SuperpowerPoolAssociation Read(SuperpowerPoolAssociation obj, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		switch (field)
		{
		case 1: {
			if (obj == null) ProtoReader.NoteObject(obj = new SuperpowerPoolAssociation(), source);
			obj.SuperpowerPoolEntityId = source.ReadInt32();
			break;
		}
		default: {
			if (obj == null) ProtoReader.NoteObject(obj = new SuperpowerPoolAssociation(), source);
			source.SkipField();
			break;
		}
		}
		if (obj == null) ProtoReader.NoteObject(obj = new SuperpowerPoolAssociation(), source);
		return obj;
	}

	/// <summary>
	/// Covers Targets and two known subclasses in one message. A subclass's own fields go in a
	/// nested sub-item, under field 1 for PrimaryTargets or field 2 for SecondaryTargets. The
	/// fields shared from Targets come after that sub-item.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.Targets obj, global::ProtoBuf.ProtoWriter dest)
	{
		// The subclass tests come first because an is-test also matches derived types. Any other
		// subclass falls through to the exact-type test below and throws.
		if (obj is global::BravoNor.Engine.Components.PrimaryTargets objField1)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			SubItemToken subToken = ProtoWriter.StartSubItem(null, dest);
			Write(objField1, dest);
			ProtoWriter.EndSubItem(subToken, dest);
		}
		else if (obj is global::BravoNor.Engine.Components.SecondaryTargets objField2)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken subToken = ProtoWriter.StartSubItem(null, dest);
			Write(objField2, dest);
			ProtoWriter.EndSubItem(subToken, dest);
		}
		else if (obj.GetType() != typeof(Targets))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Targets), obj.GetType());
		}
		// The base-class fields are written after any subtype block, so subtype data always comes
		// before fields 3 and 4 in the stream.
		List<int> lstField3 = obj.TargetEntityIds;
		if (lstField3 != null)
		{
			List<int> listField3Local = lstField3;
			foreach(int itemField3Local in listField3Local){
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				ProtoWriter.WriteInt32(itemField3Local, dest);
			}
		}
		// OrderInLane is always written as field 4, even when it is zero.
		int fldField4 = obj.OrderInLane;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
		ProtoWriter.WriteInt32(fldField4, dest);
	}

}
