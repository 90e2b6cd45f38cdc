/*
 * Serializes a BravoNor.Engine.Component to a protobuf-net ProtoWriter according to its runtime
 * type, so that each recognised component subtype lands in its own numbered, length-delimited
 * field of the message being written. The single Write method tests the object against the listed
 * subtypes one after another in a fixed order. The first match writes a field key, opens a
 * sub-item, hands the object to the Write overload for that subtype, closes the sub-item and
 * returns. No state is kept between calls: everything goes straight into dest, which must already
 * sit where the component's field belongs. An object that matches none of the listed subtypes
 * reaches a final check, which writes nothing for an instance of exactly Component and throws for
 * any other type.
 */
using System;

using ProtoBuf.Meta;
	public sealed partial class BitSmasher : TypeModel
	{
		/// <summary>
		/// The field numbers chosen below are the wire contract: whatever reads this data must map
		/// the same number back to the same subtype, so renumbering a branch or reusing a number
		/// makes data already written decode as the wrong component. The numbers rise with the
		/// order of the tests but are not contiguous. No branch writes 12, 52, 53 or 64, so a
		/// branch's number cannot be worked out from its position in the chain and has to be read
		/// off the branch itself.
		/// </summary>
		private static void Write(global::BravoNor.Engine.Component obj, ProtoBuf.ProtoWriter dest)
		{
			// Each branch declares its own local of the tested subtype. The cast and the null test
			// then happen in one expression, and the local keeps that subtype's static type for
			// the nested Write call.
			global::BravoNor.Engine.Components.MarkerComponent component;
			// `as` yields null unless obj is a MarkerComponent or derives from it. Casting to
			// object makes != a plain reference comparison that no overloaded operator on the
			// component type can change. Because every matching branch returns, the first type in
			// this chain that fits decides the field number.
			if ((object)(component = obj as global::BravoNor.Engine.Components.MarkerComponent) != null)
			{
				// Writes the key for field 1 with wire type String, the length-delimited kind
				// protobuf uses for embedded messages. The key is the varint (1 << 3) | 2 = 10, a
				// single byte.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				// Opens a length-prefixed nested message. protobuf-net settles the length only
				// when the matching EndSubItem runs, so the returned token must be kept and passed
				// back unchanged.
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				// Because the local is declared as MarkerComponent, overload resolution picks the
				// Write overload for that subtype rather than this base-type dispatcher. That
				// overload writes the component's own fields inside the open sub-item.
				Write(component, dest);
				// Closing the sub-item after the nested Write completes gives the length prefix
				// its exact byte count. Without it the embedded message would be left unframed,
				// and the bytes after it could not be told apart from its contents.
				ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				// Returning here skips every later test, so one component never produces more than
				// one field.
				return;
			}
			// The remaining branches repeat the same five steps and differ only in the tested type
			// and the field number. Condition goes to field 2, whose key is (2 << 3) | 2 = 18.
			global::BravoNor.Engine.Components.Condition component2;
			if ((object)(component2 = obj as global::BravoNor.Engine.Components.Condition) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component2, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
				return;
			}
			global::BravoNor.Engine.Components.Lane component3;
			if ((object)(component3 = obj as global::BravoNor.Engine.Components.Lane) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token3 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component3, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
				return;
			}
			global::BravoNor.Engine.Components.Terrain component4;
			if ((object)(component4 = obj as global::BravoNor.Engine.Components.Terrain) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token4 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component4, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token4, dest);
				return;
			}
			global::BravoNor.Engine.Components.DamageEffectDescriptor component5;
			// DamageEffectDescriptor is tested before EffectDescriptor, which is written further
			// down as field 8. If DamageEffectDescriptor derives from EffectDescriptor, this order
			// is what gives it field 5. Swapping the two branches would then send it to field 8
			// without any error.
			if ((object)(component5 = obj as global::BravoNor.Engine.Components.DamageEffectDescriptor) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token5 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component5, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token5, dest);
				return;
			}
			global::BravoNor.Engine.Components.ActiveTargets component6;
			if ((object)(component6 = obj as global::BravoNor.Engine.Components.ActiveTargets) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token6 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component6, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token6, dest);
				return;
			}
			global::BravoNor.Engine.Components.Attack component7;
			if ((object)(component7 = obj as global::BravoNor.Engine.Components.Attack) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token7 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component7, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token7, dest);
				return;
			}
			global::BravoNor.Engine.Components.EffectDescriptor component8;
			// An EffectDescriptor reaching this test was caught by none of the seven earlier
			// tests, so it is written as field 8 with key (8 << 3) | 2 = 66.
			if ((object)(component8 = obj as global::BravoNor.Engine.Components.EffectDescriptor) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token8 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component8, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token8, dest);
				return;
			}
			global::BravoNor.Engine.Components.Card component9;
			if ((object)(component9 = obj as global::BravoNor.Engine.Components.Card) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token9 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component9, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token9, dest);
				return;
			}
			global::BravoNor.Engine.Components.Deck component10;
			if ((object)(component10 = obj as global::BravoNor.Engine.Components.Deck) != null)
			{
				// Worked case: a Deck fails the nine earlier tests (unless it is also one of those
				// types) and matches here. It produces the key (10 << 3) | 2 = 82, then the varint
				// length of the nested message, then the bytes written by the Deck overload.
				ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token10 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component10, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token10, dest);
				return;
			}
			global::BravoNor.Engine.Components.DeckAssociation component11;
			// DeckAssociation gets its own field, 11, distinct from Deck's 10. Each listed class
			// is told apart on the wire by number alone, however similar the names.
			if ((object)(component11 = obj as global::BravoNor.Engine.Components.DeckAssociation) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token11 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component11, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token11, dest);
				return;
			}

			global::BravoNor.Engine.Components.DiscardPile component12;
			if ((object)(component12 = obj as global::BravoNor.Engine.Components.DiscardPile) != null)
			{
				// Field 13, not 12: DiscardPile is the twelfth type tested, but no branch uses 12.
				// This is where counting branches stops matching field numbers.
				ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token12 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component12, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token12, dest);
				return;
			}
			global::BravoNor.Engine.Components.DiscardPileAssociation component13;
			if ((object)(component13 = obj as global::BravoNor.Engine.Components.DiscardPileAssociation) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token13 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component13, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token13, dest);
				return;
			}
			global::BravoNor.Engine.Components.DiscardPileElement component14;
			if ((object)(component14 = obj as global::BravoNor.Engine.Components.DiscardPileElement) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token14 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component14, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token14, dest);
				return;
			}
			global::BravoNor.Engine.Components.DrawConfig component15;
			if ((object)(component15 = obj as global::BravoNor.Engine.Components.DrawConfig) != null)
			{
				// From field 16 on, the key no longer fits in one byte. (16 << 3) | 2 = 130 is
				// above 127, so the varint takes two bytes, 0x82 then 0x01. Every field written
				// from here down has a two-byte key.
				ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token15 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component15, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token15, dest);
				return;
			}
			global::BravoNor.Engine.Components.EntityAssociation component16;
			if ((object)(component16 = obj as global::BravoNor.Engine.Components.EntityAssociation) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token16 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component16, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token16, dest);
				return;
			}
			global::BravoNor.Engine.Components.EffectEntity component17;
			if ((object)(component17 = obj as global::BravoNor.Engine.Components.EffectEntity) != null)
			{
				// EffectEntity is tested long before EffectEntityGrouping (field 43) and
				// EffectEntitiesDescriptor (field 38). The first-match rule decides the field
				// number if any of these types derives from another.
				ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token17 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component17, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token17, dest);
				return;
			}
			global::BravoNor.Engine.Components.EntityFilter component18;
			if ((object)(component18 = obj as global::BravoNor.Engine.Components.EntityFilter) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token18 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component18, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token18, dest);
				return;
			}
			global::BravoNor.Engine.Components.Hand component19;
			if ((object)(component19 = obj as global::BravoNor.Engine.Components.Hand) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token19 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component19, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token19, dest);
				return;
			}
			global::BravoNor.Engine.Components.HandAssociation component20;
			if ((object)(component20 = obj as global::BravoNor.Engine.Components.HandAssociation) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token20 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component20, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token20, dest);
				return;
			}
			global::BravoNor.Engine.Components.HandElement component21;
			if ((object)(component21 = obj as global::BravoNor.Engine.Components.HandElement) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token21 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component21, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token21, dest);
				return;
			}
			global::BravoNor.Engine.Components.Health component22;
			if ((object)(component22 = obj as global::BravoNor.Engine.Components.Health) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token22 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component22, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token22, dest);
				return;
			}
			global::BravoNor.Engine.Components.Hero component23;
			if ((object)(component23 = obj as global::BravoNor.Engine.Components.Hero) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token23 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component23, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token23, dest);
				return;
			}
			global::BravoNor.Engine.Components.LaneElement component24;
			// LaneElement is a separate field, 25, from Lane's 3. If it derives from Lane, the
			// earlier Lane test would already have claimed it as field 3.
			if ((object)(component24 = obj as global::BravoNor.Engine.Components.LaneElement) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token24 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component24, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token24, dest);
				return;
			}
			global::BravoNor.Engine.Components.OneTimeEffectZone component25;
			if ((object)(component25 = obj as global::BravoNor.Engine.Components.OneTimeEffectZone) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token25 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component25, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token25, dest);
				return;
			}
			global::BravoNor.Engine.Components.OneTimeEffectZoneElement component26;
			if ((object)(component26 = obj as global::BravoNor.Engine.Components.OneTimeEffectZoneElement) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token26 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component26, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token26, dest);
				return;
			}
			global::BravoNor.Engine.Components.OrderedCardPool component27;
			if ((object)(component27 = obj as global::BravoNor.Engine.Components.OrderedCardPool) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token27 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component27, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token27, dest);
				return;
			}
			global::BravoNor.Engine.Components.Owner component28;
			if ((object)(component28 = obj as global::BravoNor.Engine.Components.Owner) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token28 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component28, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token28, dest);
				return;
			}
			global::BravoNor.Engine.Components.SunCoins component29;
			if ((object)(component29 = obj as global::BravoNor.Engine.Components.SunCoins) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token29 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component29, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token29, dest);
				return;
			}
			global::BravoNor.Engine.Components.SunCost component30;
			if ((object)(component30 = obj as global::BravoNor.Engine.Components.SunCost) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token30 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component30, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token30, dest);
				return;
			}
			global::BravoNor.Engine.Components.SunCounter component31;
			if ((object)(component31 = obj as global::BravoNor.Engine.Components.SunCounter) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token31 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component31, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token31, dest);
				return;
			}
			global::BravoNor.Engine.Components.SuperBlocker component32;
			if ((object)(component32 = obj as global::BravoNor.Engine.Components.SuperBlocker) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token32 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component32, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token32, dest);
				return;
			}
			global::BravoNor.Engine.Components.SuperpowerPool component33;
			if ((object)(component33 = obj as global::BravoNor.Engine.Components.SuperpowerPool) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token33 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component33, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token33, dest);
				return;
			}
			global::BravoNor.Engine.Components.SuperpowerPoolAssociation component34;
			if ((object)(component34 = obj as global::BravoNor.Engine.Components.SuperpowerPoolAssociation) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(35, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token34 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component34, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token34, dest);
				return;
			}
			global::BravoNor.Engine.Components.Targets component35;
			if ((object)(component35 = obj as global::BravoNor.Engine.Components.Targets) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(36, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token35 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component35, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token35, dest);
				return;
			}
			global::BravoNor.Engine.Components.TurnCounter component36;
			if ((object)(component36 = obj as global::BravoNor.Engine.Components.TurnCounter) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(37, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token36 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component36, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token36, dest);
				return;
			}
			global::BravoNor.Engine.Components.EffectEntitiesDescriptor component37;
			// EffectEntitiesDescriptor is written as field 38 with key (38 << 3) | 2 = 306,
			// encoded as the varint bytes 0xB2 0x02.
			if ((object)(component37 = obj as global::BravoNor.Engine.Components.EffectEntitiesDescriptor) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(38, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token37 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component37, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token37, dest);
				return;
			}
			global::BravoNor.Engine.Components.ScriptedPlay component38;
			if ((object)(component38 = obj as global::BravoNor.Engine.Components.ScriptedPlay) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(39, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token38 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component38, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token38, dest);
				return;
			}
			// OrderedScriptedPlays comes right after ScriptedPlay (field 39) and takes field 40.
			// The same ordering rule holds here: an object is written under the first listed type
			// it is an instance of.
			global::BravoNor.Engine.Components.OrderedScriptedPlays component39;
			if ((object)(component39 = obj as global::BravoNor.Engine.Components.OrderedScriptedPlays) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(40, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token39 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component39, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token39, dest);
				return;
			}
			global::BravoNor.Engine.Components.Rarity component40;
			if ((object)(component40 = obj as global::BravoNor.Engine.Components.Rarity) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(41, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token40 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component40, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token40, dest);
				return;
			}
			global::BravoNor.Engine.Components.CreateLane component41;
			if ((object)(component41 = obj as global::BravoNor.Engine.Components.CreateLane) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(42, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token41 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component41, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token41, dest);
				return;
			}
			global::BravoNor.Engine.Components.EffectEntityGrouping component42;
			// EffectEntityGrouping is checked after EffectEntity. If it is an EffectEntity
			// subclass, the branch at field 18 receives it and this branch is not reached for it.
			if ((object)(component42 = obj as global::BravoNor.Engine.Components.EffectEntityGrouping) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(43, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token42 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component42, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token42, dest);
				return;
			}
			global::BravoNor.Engine.Components.MoveCardToTopOfDeck component43;
			if ((object)(component43 = obj as global::BravoNor.Engine.Components.MoveCardToTopOfDeck) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(44, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token43 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component43, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token43, dest);
				return;
			}
			global::BravoNor.Engine.Components.ForcedSuperblock component44;
			if ((object)(component44 = obj as global::BravoNor.Engine.Components.ForcedSuperblock) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(45, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token44 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component44, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token44, dest);
				return;
			}
			global::BravoNor.Engine.Components.Subtypes component45;
			if ((object)(component45 = obj as global::BravoNor.Engine.Components.Subtypes) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(46, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token45 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component45, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token45, dest);
				return;
			}
			global::BravoNor.Engine.Components.Tags component46;
			if ((object)(component46 = obj as global::BravoNor.Engine.Components.Tags) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(47, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token46 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component46, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token46, dest);
				return;
			}

			// From this point the numbers stay contiguous up to 51. The next gap follows the
			// LethalDamageList branch.
			global::BravoNor.Engine.Components.GrantableAbility component47;
			if ((object)(component47 = obj as global::BravoNor.Engine.Components.GrantableAbility) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(48, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token47 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component47, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token47, dest);
				return;
			}
			global::BravoNor.Engine.Components.Armor component48;
			if ((object)(component48 = obj as global::BravoNor.Engine.Components.Armor) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(49, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token48 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component48, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token48, dest);
				return;
			}
			global::BravoNor.Engine.Components.LaneCombatHistory component49;
			if ((object)(component49 = obj as global::BravoNor.Engine.Components.LaneCombatHistory) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(50, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token49 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component49, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token49, dest);
				return;
			}
			global::BravoNor.Engine.Components.LethalDamageList component50;
			if ((object)(component50 = obj as global::BravoNor.Engine.Components.LethalDamageList) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(51, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token50 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component50, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token50, dest);
				return;
			}
			global::BravoNor.Engine.Components.Player component51;
			if ((object)(component51 = obj as global::BravoNor.Engine.Components.Player) != null)
			{
				// Player is written as field 54, directly after LethalDamageList's 51. Fields 52
				// and 53 are produced by no branch in this method.
				ProtoBuf.ProtoWriter.WriteFieldHeader(54, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token51 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component51, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token51, dest);
				return;
			}
			global::BravoNor.Engine.Components.SuperBlockHistory component52;
			if ((object)(component52 = obj as global::BravoNor.Engine.Components.SuperBlockHistory) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(55, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token52 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component52, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token52, dest);
				return;
			}
			global::BravoNor.Engine.Components.MinHealthSource component53;
			if ((object)(component53 = obj as global::BravoNor.Engine.Components.MinHealthSource) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(56, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token53 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component53, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token53, dest);
				return;
			}
			global::BravoNor.Engine.Components.EffectValueDescriptor component54;
			if ((object)(component54 = obj as global::BravoNor.Engine.Components.EffectValueDescriptor) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(57, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token54 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component54, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token54, dest);
				return;
			}
			global::BravoNor.Engine.Components.SplashDamage component55;
			if ((object)(component55 = obj as global::BravoNor.Engine.Components.SplashDamage) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(58, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token55 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component55, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token55, dest);
				return;
			}
			global::BravoNor.Engine.Components.Multiplier component56;
			if ((object)(component56 = obj as global::BravoNor.Engine.Components.Multiplier) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(59, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token56 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component56, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token56, dest);
				return;
			}
			global::BravoNor.Engine.Components.DamageEffectRedirectorContext component57;
			if ((object)(component57 = obj as global::BravoNor.Engine.Components.DamageEffectRedirectorContext) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(60, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token57 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component57, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token57, dest);
				return;
			}
			global::BravoNor.Engine.Components.ShowTriggeredIcon component58;
			if ((object)(component58 = obj as global::BravoNor.Engine.Components.ShowTriggeredIcon) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(61, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token58 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component58, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token58, dest);
				return;
			}
			global::BravoNor.Engine.Components.TurnTimer component59;
			if ((object)(component59 = obj as global::BravoNor.Engine.Components.TurnTimer) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(62, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token59 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component59, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token59, dest);
				return;
			}
			global::BravoNor.Engine.Components.InLimbo component60;
			if ((object)(component60 = obj as global::BravoNor.Engine.Components.InLimbo) != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(63, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token60 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component60, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token60, dest);
				return;
			}

			global::BravoNor.Engine.Components.CreationSource component61;
			if ((object)(component61 = obj as global::BravoNor.Engine.Components.CreationSource) != null)
			{
				// CreationSource takes field 65, following InLimbo's 63. Field 64 is written by no
				// branch here.
				ProtoBuf.ProtoWriter.WriteFieldHeader(65, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token61 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component61, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token61, dest);
				return;
			}
			global::BravoNor.Engine.Components.CardIdQueue component62;
			if ((object)(component62 = obj as global::BravoNor.Engine.Components.CardIdQueue) != null)
			{
				// CardIdQueue is the last subtype tested and carries the highest number written
				// here, 66. Its key is (66 << 3) | 2 = 530, encoded as the varint bytes 0x92 then
				// 0x04.
				ProtoBuf.ProtoWriter.WriteFieldHeader(66, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token62 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(component62, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token62, dest);
				return;
			}
			// Reached only when obj matched none of the listed subtypes. An instance whose exact
			// runtime type is Component fails this test, so the method returns without writing
			// anything, and the enclosing message gets no field for it.
			if (obj.GetType() != typeof(global::BravoNor.Engine.Component))
			{
				// Any other runtime type, such as a Component subclass that has no branch above,
				// is rejected through TypeModel's ThrowUnexpectedSubtype. That helper raises an
				// exception instead of writing an empty or partial field, and its second argument
				// supplies the actual type for the error message.
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Component), (obj == null) ? null : obj.GetType());
			}
		}
	}
