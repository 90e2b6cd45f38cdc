/*
 * Turns a protobuf stream into a MarkerComponent object. Each recognized field number names one
 * concrete subtype, and that field carries the subtype's data as a nested message. When a subtype
 * field arrives, the code first makes obj an instance of that subtype, converting an existing
 * instance of another type through ProtoReader.Merge. It then opens the nested message, hands it
 * to the Read overload for that subtype, and keeps the instance returned. Unrecognized fields are
 * skipped. A plain MarkerComponent is created whenever no subtype produced an instance, so the
 * caller always gets an object back.
 */
using ProtoBuf.Meta;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using ProtoBuf;
using System;

public sealed partial class BitSmasher : TypeModel
{
			/// <summary>
			/// Reads fields until the current message ends and returns the object to keep. That
			/// object may be obj itself, a replacement of another subtype, or a new
			/// MarkerComponent; after the final null check it is never null. A caller passes null
			/// to build a new object, or an existing instance to merge the stream into. The reader
			/// must be positioned on this component's first field header, for example just inside a
			/// sub-item the caller opened.
			/// </summary>
			private static BravoNor.Engine.Components.MarkerComponent Read(BravoNor.Engine.Components.MarkerComponent obj, ProtoReader reader)
			{
				// Holds the number of the field being handled. Any value of zero or below ends the
				// loop.
				int field;
				// ReadFieldHeader returns 0 once the current message or sub-item has no more
				// fields, so the loop stops at the end of this component's data rather than at the
				// end of the whole stream.
				while ((field = reader.ReadFieldHeader()) > 0)
				{
					// Every case shares this token. Each case assigns it just before reading its
					// nested message and passes it straight back to EndSubItem, so each start is
					// paired with its own end.
					ProtoBuf.SubItemToken token2;
					// Each case number is the protobuf field that marks one concrete subtype.
					// Numbers with no case, such as 2, 3, 5, 9 and anything above 80, fall out of
					// the switch into the skip path below it.
					switch (field)
					{
						// Field 1 marks Burst. If obj is already a Burst, or is null, the
						// conversion block is passed over and the nested data is read straight
						// into obj.
						case 1:
							// Conversion is needed only when an existing instance has some other
							// type. A null obj bypasses the block, and the cast below turns null
							// into a null Burst that is handed to the subtype reader as it is.
							if (obj != null && !(obj is BravoNor.Engine.Components.Burst))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								// A new Burst is built so the state already gathered can move onto
								// the right runtime type. Simply replacing obj would drop
								// everything read into the old instance.
								BravoNor.Engine.Components.Burst replacement = new BravoNor.Engine.Components.Burst();
								// The replacement is registered with the reader before Merge runs,
								// so the reader's object tracking points at the new instance from
								// here on.
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								// Merge carries what original holds over to replacement through
								// the reader's model and returns the object to keep. That result
								// is stored as MarkerComponent so the rest of the loop keeps
								// working with the base type.
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							// For a non-null obj this cast succeeds because the block above has
							// made sure obj is a Burst. Null casts to null.
							BravoNor.Engine.Components.Burst burst = (BravoNor.Engine.Components.Burst) obj;
							// StartSubItem opens the nested message that holds the subtype's own
							// fields, so the subtype reader consumes only that bounded range.
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							// The Read overload that takes a Burst fills in burst and returns the
							// instance to keep, which need not be the one passed in.
							BravoNor.Engine.Components.Burst burstRead = Read(burst, reader);
							// EndSubItem must receive the token from the matching StartSubItem.
							// Closing the range here leaves the reader on the next header of this
							// message.
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							// Storing the result lets a later subtype field in the same message
							// convert obj again, so the last subtype field read decides the final
							// type.
							obj = burstRead;
							// continue goes back to the header loop and bypasses the unknown-field
							// handling after the switch.
							continue;
						// Field 4 marks WaterTerrain; fields 2 and 3 have no case. For example, if
						// field 1 came first, obj is a Burst. Field 4 then builds a WaterTerrain,
						// merges the Burst into it through Merge, and reads the nested message
						// into that WaterTerrain.
						case 4:
							// The is test also accepts any type derived from WaterTerrain, so an
							// instance of such a type is kept rather than converted.
							if (obj != null && !(obj is BravoNor.Engine.Components.WaterTerrain))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.WaterTerrain replacement = new BravoNor.Engine.Components.WaterTerrain();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								// Without this conversion, the cast on the next statement would
								// throw InvalidCastException for an obj that holds some other
								// MarkerComponent subtype.
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.WaterTerrain waterTerrain = (BravoNor.Engine.Components.WaterTerrain) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							// Only the value this call returns is kept; the instance passed in is
							// not assumed to be the result.
							BravoNor.Engine.Components.WaterTerrain waterTerrainRead = Read(waterTerrain, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = waterTerrainRead;
							continue;
						// Field 6 marks Continuous; field 5 has no case and is skipped. The steps
						// match the Burst case: convert if needed, open the sub-item, read, close,
						// store.
						case 6:
							if (obj != null && !(obj is BravoNor.Engine.Components.Continuous))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Continuous replacement = new BravoNor.Engine.Components.Continuous();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Continuous continuous = (BravoNor.Engine.Components.Continuous) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Continuous continuousRead = Read(continuous, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = continuousRead;
							continue;
						// Field 7 marks DestroyCardEffectDescriptor, whose nested message is read
						// by its own overload inside the bounded sub-item.
						case 7:
							if (obj != null && !(obj is BravoNor.Engine.Components.DestroyCardEffectDescriptor))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.DestroyCardEffectDescriptor replacement = new BravoNor.Engine.Components.DestroyCardEffectDescriptor();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.DestroyCardEffectDescriptor destroyCardEffect = (BravoNor.Engine.Components.DestroyCardEffectDescriptor) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.DestroyCardEffectDescriptor destroyCardEffectRead = Read(destroyCardEffect, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = destroyCardEffectRead;
							continue;
						// Field 8 marks DiscardFromPlayTrigger. If this field repeats within one
						// message, the existing DiscardFromPlayTrigger passes the type check and
						// the new data is read into that same instance.
						case 8:
							if (obj != null && !(obj is BravoNor.Engine.Components.DiscardFromPlayTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.DiscardFromPlayTrigger replacement = new BravoNor.Engine.Components.DiscardFromPlayTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.DiscardFromPlayTrigger discardFromPlayTrigger = (BravoNor.Engine.Components.DiscardFromPlayTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.DiscardFromPlayTrigger discardFromPlayTriggerRead = Read(discardFromPlayTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = discardFromPlayTriggerRead;
							continue;
						// Field 10 marks ExtraAttackEffectDescriptor. Field 9 has no case, so a
						// header of 9 goes to the skip path.
						case 10:
							if (obj != null && !(obj is BravoNor.Engine.Components.ExtraAttackEffectDescriptor))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.ExtraAttackEffectDescriptor replacement = new BravoNor.Engine.Components.ExtraAttackEffectDescriptor();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.ExtraAttackEffectDescriptor extraAttackEffect = (BravoNor.Engine.Components.ExtraAttackEffectDescriptor) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.ExtraAttackEffectDescriptor extraAttackEffectRead = Read(extraAttackEffect, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = extraAttackEffectRead;
							continue;
						// Field 11 marks FaceDown. Field 18, PlaysFaceDown, is a separate case and
						// converts obj to a different type.
						case 11:
							if (obj != null && !(obj is BravoNor.Engine.Components.FaceDown))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.FaceDown replacement = new BravoNor.Engine.Components.FaceDown();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.FaceDown faceDown = (BravoNor.Engine.Components.FaceDown) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.FaceDown faceDownRead = Read(faceDown, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = faceDownRead;
							continue;
						// Field 12 marks GrassTerrain, one of three terrain fields (4, 12 and 13).
						// A message that carries two of them ends up as the type of whichever came
						// last.
						case 12:
							if (obj != null && !(obj is BravoNor.Engine.Components.GrassTerrain))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.GrassTerrain replacement = new BravoNor.Engine.Components.GrassTerrain();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.GrassTerrain grassTerrain = (BravoNor.Engine.Components.GrassTerrain) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.GrassTerrain grassTerrainRead = Read(grassTerrain, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = grassTerrainRead;
							continue;
						// Field 13 marks HighgroundTerrain. For example, headers 12 then 13 first
						// build a GrassTerrain, then turn it into a HighgroundTerrain through
						// Merge, and the HighgroundTerrain is what Read returns.
						case 13:
							if (obj != null && !(obj is BravoNor.Engine.Components.HighgroundTerrain))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.HighgroundTerrain replacement = new BravoNor.Engine.Components.HighgroundTerrain();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.HighgroundTerrain highgroundTerrain = (BravoNor.Engine.Components.HighgroundTerrain) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.HighgroundTerrain highgroundTerrainRead = Read(highgroundTerrain, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = highgroundTerrainRead;
							continue;
						// Field 14 marks MoveCardToLanesEffectDescriptor.
						case 14:
							if (obj != null && !(obj is BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor replacement = new BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor moveCardToLanesEffect = (BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor moveCardToLanesEffectRead = Read(moveCardToLanesEffect, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = moveCardToLanesEffectRead;
							continue;
						// Field 16 marks Plants; field 15 has no case. If both Plants and Zombies
						// (field 28) appear, obj is converted from one to the other, and the later
						// field wins.
						case 16:
							if (obj != null && !(obj is BravoNor.Engine.Components.Plants))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Plants replacement = new BravoNor.Engine.Components.Plants();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Plants plants = (BravoNor.Engine.Components.Plants) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Plants plantsRead = Read(plants, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = plantsRead;
							continue;
						// Field 18 marks PlaysFaceDown; field 17 has no case.
						case 18:
							if (obj != null && !(obj is BravoNor.Engine.Components.PlaysFaceDown))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.PlaysFaceDown replacement = new BravoNor.Engine.Components.PlaysFaceDown();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.PlaysFaceDown playsFaceDown = (BravoNor.Engine.Components.PlaysFaceDown) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.PlaysFaceDown playsFaceDownRead = Read(playsFaceDown, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = playsFaceDownRead;
							continue;
						// Field 19 marks PlayTrigger. As in every case, a null obj is not created
						// here but passed on to the subtype's Read.
						case 19:
							if (obj != null && !(obj is BravoNor.Engine.Components.PlayTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.PlayTrigger replacement = new BravoNor.Engine.Components.PlayTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.PlayTrigger playTrigger = (BravoNor.Engine.Components.PlayTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.PlayTrigger playTriggerRead = Read(playTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = playTriggerRead;
							continue;
						// Field 20 marks ReturnCardToPlayersDeckEffectDescriptor.
						case 20:
							if (obj != null && !(obj is BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor replacement = new BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor returnCardToDeckEffect = (BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor returnCardToDeckEffectRead = Read(returnCardToDeckEffect, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = returnCardToDeckEffectRead;
							continue;
						// Field 21 marks RevealTrigger. Field 74, RevealPhaseEndTrigger, is a
						// separate type with its own case.
						case 21:
							if (obj != null && !(obj is BravoNor.Engine.Components.RevealTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.RevealTrigger replacement = new BravoNor.Engine.Components.RevealTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.RevealTrigger revealTrigger = (BravoNor.Engine.Components.RevealTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.RevealTrigger revealTriggerRead = Read(revealTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = revealTriggerRead;
							continue;
						// Field 22 marks Slowed. SlowEffectDescriptor (field 23) and SlowedTrigger
						// (field 45) are separate cases with their own conversions.
						case 22:
							if (obj != null && !(obj is BravoNor.Engine.Components.Slowed))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Slowed replacement = new BravoNor.Engine.Components.Slowed();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Slowed slowed = (BravoNor.Engine.Components.Slowed) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Slowed slowedRead = Read(slowed, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = slowedRead;
							continue;
						// Field 23 marks SlowEffectDescriptor.
						case 23:
							if (obj != null && !(obj is BravoNor.Engine.Components.SlowEffectDescriptor))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.SlowEffectDescriptor replacement = new BravoNor.Engine.Components.SlowEffectDescriptor();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.SlowEffectDescriptor slowEffect = (BravoNor.Engine.Components.SlowEffectDescriptor) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.SlowEffectDescriptor slowEffectRead = Read(slowEffect, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = slowEffectRead;
							continue;
						// Field 24 marks SuperpowerPoolElement.
						case 24:
							if (obj != null && !(obj is BravoNor.Engine.Components.SuperpowerPoolElement))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.SuperpowerPoolElement replacement = new BravoNor.Engine.Components.SuperpowerPoolElement();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.SuperpowerPoolElement superpowerPoolElement = (BravoNor.Engine.Components.SuperpowerPoolElement) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.SuperpowerPoolElement superpowerPoolElementRead = Read(superpowerPoolElement, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = superpowerPoolElementRead;
							continue;
						// Field 25 marks Surprise. Field 59, SurprisePhaseStartTrigger, is a
						// separate case.
						case 25:
							if (obj != null && !(obj is BravoNor.Engine.Components.Surprise))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Surprise replacement = new BravoNor.Engine.Components.Surprise();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Surprise surprise = (BravoNor.Engine.Components.Surprise) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Surprise surpriseRead = Read(surprise, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = surpriseRead;
							continue;
						// Field 26 marks TargetedEffectComponent.
						case 26:
							if (obj != null && !(obj is BravoNor.Engine.Components.TargetedEffectComponent))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.TargetedEffectComponent replacement = new BravoNor.Engine.Components.TargetedEffectComponent();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.TargetedEffectComponent targetedEffect = (BravoNor.Engine.Components.TargetedEffectComponent) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.TargetedEffectComponent targetedEffectRead = Read(targetedEffect, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = targetedEffectRead;
							continue;
						// Field 27 marks TargetsCardAndLaneComponent.
						case 27:
							if (obj != null && !(obj is BravoNor.Engine.Components.TargetsCardAndLaneComponent))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.TargetsCardAndLaneComponent replacement = new BravoNor.Engine.Components.TargetsCardAndLaneComponent();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.TargetsCardAndLaneComponent targetsCardAndLane = (BravoNor.Engine.Components.TargetsCardAndLaneComponent) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.TargetsCardAndLaneComponent targetsCardAndLaneRead = Read(targetsCardAndLane, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = targetsCardAndLaneRead;
							continue;
						// Field 28 marks Zombies.
						case 28:
							if (obj != null && !(obj is BravoNor.Engine.Components.Zombies))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Zombies replacement = new BravoNor.Engine.Components.Zombies();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Zombies zombies = (BravoNor.Engine.Components.Zombies) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Zombies zombiesRead = Read(zombies, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = zombiesRead;
							continue;
						// Field 29 marks Superpower. Field 73, PrimarySuperpower, is its own case
						// and goes through its own type check.
						case 29:
							if (obj != null && !(obj is BravoNor.Engine.Components.Superpower))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Superpower replacement = new BravoNor.Engine.Components.Superpower();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Superpower superpower = (BravoNor.Engine.Components.Superpower) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Superpower superpowerRead = Read(superpower, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = superpowerRead;
							continue;
						// Field 30 marks FreeSunCost.
						case 30:
							if (obj != null && !(obj is BravoNor.Engine.Components.FreeSunCost))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.FreeSunCost replacement = new BravoNor.Engine.Components.FreeSunCost();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.FreeSunCost freeSunCost = (BravoNor.Engine.Components.FreeSunCost) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.FreeSunCost freeSunCostRead = Read(freeSunCost, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = freeSunCostRead;
							continue;
						// Field 32 marks TurnStartTrigger; field 31 has no case and is skipped.
						case 32:
							if (obj != null && !(obj is BravoNor.Engine.Components.TurnStartTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.TurnStartTrigger replacement = new BravoNor.Engine.Components.TurnStartTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.TurnStartTrigger turnStartTrigger = (BravoNor.Engine.Components.TurnStartTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.TurnStartTrigger turnStartTriggerRead = Read(turnStartTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = turnStartTriggerRead;
							continue;
						// Field 33 marks ReturnToHandFromPlayEffectDescriptor.
						case 33:
							if (obj != null && !(obj is BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor replacement = new BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor returnToHandEffect = (BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor returnToHandEffectRead = Read(returnToHandEffect, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = returnToHandEffectRead;
							continue;
						// Field 34 marks Unplayable. Field 78, Unusable, is a separate case.
						case 34:
							if (obj != null && !(obj is BravoNor.Engine.Components.Unplayable))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Unplayable replacement = new BravoNor.Engine.Components.Unplayable();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Unplayable unplayable = (BravoNor.Engine.Components.Unplayable) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Unplayable unplayableRead = Read(unplayable, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = unplayableRead;
							continue;
						// Field 35 marks Mulligan.
						case 35:
							if (obj != null && !(obj is BravoNor.Engine.Components.Mulligan))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Mulligan replacement = new BravoNor.Engine.Components.Mulligan();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Mulligan mulligan = (BravoNor.Engine.Components.Mulligan) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Mulligan mulliganRead = Read(mulligan, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = mulliganRead;
							continue;
						// Field 36 marks InitialDraw.
						case 36:
							if (obj != null && !(obj is BravoNor.Engine.Components.InitialDraw))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.InitialDraw replacement = new BravoNor.Engine.Components.InitialDraw();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.InitialDraw initialDraw = (BravoNor.Engine.Components.InitialDraw) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.InitialDraw initialDrawRead = Read(initialDraw, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = initialDrawRead;
							continue;
						// Field 37 marks DamageTrigger. Field 63, DamageEffectRedirector, is a
						// separate case.
						case 37:
							if (obj != null && !(obj is BravoNor.Engine.Components.DamageTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.DamageTrigger replacement = new BravoNor.Engine.Components.DamageTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.DamageTrigger damageTrigger = (BravoNor.Engine.Components.DamageTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.DamageTrigger damageTriggerRead = Read(damageTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = damageTriggerRead;
							continue;
						// Field 38 marks DeadlyDamage.
						case 38:
							if (obj != null && !(obj is BravoNor.Engine.Components.DeadlyDamage))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.DeadlyDamage replacement = new BravoNor.Engine.Components.DeadlyDamage();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.DeadlyDamage deadlyDamage = (BravoNor.Engine.Components.DeadlyDamage) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.DeadlyDamage deadlyDamageRead = Read(deadlyDamage, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = deadlyDamageRead;
							continue;
						// Field 39 marks MarkedForDeath. Field 70, Dead, is a separate type.
						case 39:
							if (obj != null && !(obj is BravoNor.Engine.Components.MarkedForDeath))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.MarkedForDeath replacement = new BravoNor.Engine.Components.MarkedForDeath();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.MarkedForDeath markedForDeath = (BravoNor.Engine.Components.MarkedForDeath) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.MarkedForDeath markedForDeathRead = Read(markedForDeath, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = markedForDeathRead;
							continue;
						// Field 41 marks LaneCombatEndTrigger; field 40 has no case.
						case 41:
							if (obj != null && !(obj is BravoNor.Engine.Components.LaneCombatEndTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.LaneCombatEndTrigger replacement = new BravoNor.Engine.Components.LaneCombatEndTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.LaneCombatEndTrigger laneCombatEndTrigger = (BravoNor.Engine.Components.LaneCombatEndTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.LaneCombatEndTrigger laneCombatEndTriggerRead = Read(laneCombatEndTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = laneCombatEndTriggerRead;
							continue;
						// Field 42 marks DrawCardTrigger. Field 79, DrawCardFromSubsetTrigger, is
						// a separate case.
						case 42:
							if (obj != null && !(obj is BravoNor.Engine.Components.DrawCardTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.DrawCardTrigger replacement = new BravoNor.Engine.Components.DrawCardTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.DrawCardTrigger drawCardTrigger = (BravoNor.Engine.Components.DrawCardTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.DrawCardTrigger drawCardTriggerRead = Read(drawCardTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = drawCardTriggerRead;
							continue;
						// Field 43 marks BuffTrigger.
						case 43:
							if (obj != null && !(obj is BravoNor.Engine.Components.BuffTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.BuffTrigger replacement = new BravoNor.Engine.Components.BuffTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.BuffTrigger buffTrigger = (BravoNor.Engine.Components.BuffTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.BuffTrigger buffTriggerRead = Read(buffTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = buffTriggerRead;
							continue;
						// Field 44 marks CreateInFront.
						case 44:
							if (obj != null && !(obj is BravoNor.Engine.Components.CreateInFront))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.CreateInFront replacement = new BravoNor.Engine.Components.CreateInFront();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.CreateInFront createInFront = (BravoNor.Engine.Components.CreateInFront) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.CreateInFront createInFrontRead = Read(createInFront, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = createInFrontRead;
							continue;
						// Field 45 marks SlowedTrigger.
						case 45:
							if (obj != null && !(obj is BravoNor.Engine.Components.SlowedTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.SlowedTrigger replacement = new BravoNor.Engine.Components.SlowedTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.SlowedTrigger slowedTrigger = (BravoNor.Engine.Components.SlowedTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.SlowedTrigger slowedTriggerRead = Read(slowedTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = slowedTriggerRead;
							continue;
						// Field 46 marks DestroyCardTrigger, which is separate from
						// DestroyCardEffectDescriptor at field 7.
						case 46:
							if (obj != null && !(obj is BravoNor.Engine.Components.DestroyCardTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.DestroyCardTrigger replacement = new BravoNor.Engine.Components.DestroyCardTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.DestroyCardTrigger destroyCardTrigger = (BravoNor.Engine.Components.DestroyCardTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.DestroyCardTrigger destroyCardTriggerRead = Read(destroyCardTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = destroyCardTriggerRead;
							continue;
						// Field 47 marks ExtraAttackTrigger, which is separate from
						// ExtraAttackEffectDescriptor at field 10.
						case 47:
							if (obj != null && !(obj is BravoNor.Engine.Components.ExtraAttackTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.ExtraAttackTrigger replacement = new BravoNor.Engine.Components.ExtraAttackTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.ExtraAttackTrigger extraAttackTrigger = (BravoNor.Engine.Components.ExtraAttackTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.ExtraAttackTrigger extraAttackTriggerRead = Read(extraAttackTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = extraAttackTriggerRead;
							continue;
						// Field 48 marks HealTrigger.
						case 48:
							if (obj != null && !(obj is BravoNor.Engine.Components.HealTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.HealTrigger replacement = new BravoNor.Engine.Components.HealTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.HealTrigger healTrigger = (BravoNor.Engine.Components.HealTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.HealTrigger healTriggerRead = Read(healTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = healTriggerRead;
							continue;
						// Field 49 marks LaneCombatStartTrigger. Field 41 handles
						// LaneCombatEndTrigger as a different type.
						case 49:
							if (obj != null && !(obj is BravoNor.Engine.Components.LaneCombatStartTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.LaneCombatStartTrigger replacement = new BravoNor.Engine.Components.LaneCombatStartTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.LaneCombatStartTrigger laneCombatStartTrigger = (BravoNor.Engine.Components.LaneCombatStartTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.LaneCombatStartTrigger laneCombatStartTriggerRead = Read(laneCombatStartTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = laneCombatStartTriggerRead;
							continue;
						// Field 50 marks CombatStartTrigger.
						case 50:
							if (obj != null && !(obj is BravoNor.Engine.Components.CombatStartTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.CombatStartTrigger replacement = new BravoNor.Engine.Components.CombatStartTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.CombatStartTrigger combatStartTrigger = (BravoNor.Engine.Components.CombatStartTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.CombatStartTrigger combatStartTriggerRead = Read(combatStartTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = combatStartTriggerRead;
							continue;
						// Field 51 marks CombatEndTrigger.
						case 51:
							if (obj != null && !(obj is BravoNor.Engine.Components.CombatEndTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.CombatEndTrigger replacement = new BravoNor.Engine.Components.CombatEndTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.CombatEndTrigger combatEndTrigger = (BravoNor.Engine.Components.CombatEndTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.CombatEndTrigger combatEndTriggerRead = Read(combatEndTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = combatEndTriggerRead;
							continue;
						// Field 52 marks Multishot.
						case 52:
							if (obj != null && !(obj is BravoNor.Engine.Components.Multishot))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Multishot replacement = new BravoNor.Engine.Components.Multishot();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Multishot multishot = (BravoNor.Engine.Components.Multishot) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Multishot multishotRead = Read(multishot, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = multishotRead;
							continue;
						// Field 53 marks TriggeredThisTurn. TriggeredThisGame (field 60) and
						// Triggered (field 71) are separate cases.
						case 53:
							if (obj != null && !(obj is BravoNor.Engine.Components.TriggeredThisTurn))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.TriggeredThisTurn replacement = new BravoNor.Engine.Components.TriggeredThisTurn();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.TriggeredThisTurn triggeredThisTurn = (BravoNor.Engine.Components.TriggeredThisTurn) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.TriggeredThisTurn triggeredThisTurnRead = Read(triggeredThisTurn, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = triggeredThisTurnRead;
							continue;
						// Field 54 marks OncePerTurnCondition.
						case 54:
							if (obj != null && !(obj is BravoNor.Engine.Components.OncePerTurnCondition))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.OncePerTurnCondition replacement = new BravoNor.Engine.Components.OncePerTurnCondition();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.OncePerTurnCondition oncePerTurnCondition = (BravoNor.Engine.Components.OncePerTurnCondition) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.OncePerTurnCondition oncePerTurnConditionRead = Read(oncePerTurnCondition, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = oncePerTurnConditionRead;
							continue;
						// Field 55 marks TurnIntoGravestoneEffectDescriptor.
						case 55:
							if (obj != null && !(obj is BravoNor.Engine.Components.TurnIntoGravestoneEffectDescriptor))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.TurnIntoGravestoneEffectDescriptor replacement = new BravoNor.Engine.Components.TurnIntoGravestoneEffectDescriptor();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.TurnIntoGravestoneEffectDescriptor turnIntoGravestoneEffect = (BravoNor.Engine.Components.TurnIntoGravestoneEffectDescriptor) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.TurnIntoGravestoneEffectDescriptor turnIntoGravestoneEffectRead = Read(turnIntoGravestoneEffect, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = turnIntoGravestoneEffectRead;
							continue;
						// Field 58 marks ShuffleGravestonesEffectDescriptor; fields 56 and 57 have
						// no case.
						case 58:
							if (obj != null && !(obj is BravoNor.Engine.Components.ShuffleGravestonesEffectDescriptor))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.ShuffleGravestonesEffectDescriptor replacement = new BravoNor.Engine.Components.ShuffleGravestonesEffectDescriptor();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.ShuffleGravestonesEffectDescriptor shuffleGravestonesEffect = (BravoNor.Engine.Components.ShuffleGravestonesEffectDescriptor) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.ShuffleGravestonesEffectDescriptor shuffleGravestonesEffectRead = Read(shuffleGravestonesEffect, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = shuffleGravestonesEffectRead;
							continue;
						// Field 59 marks SurprisePhaseStartTrigger.
						case 59:
							if (obj != null && !(obj is BravoNor.Engine.Components.SurprisePhaseStartTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.SurprisePhaseStartTrigger replacement = new BravoNor.Engine.Components.SurprisePhaseStartTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.SurprisePhaseStartTrigger surprisePhaseStartTrigger = (BravoNor.Engine.Components.SurprisePhaseStartTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.SurprisePhaseStartTrigger surprisePhaseStartTriggerRead = Read(surprisePhaseStartTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = surprisePhaseStartTriggerRead;
							continue;
						// Field 60 marks TriggeredThisGame.
						case 60:
							if (obj != null && !(obj is BravoNor.Engine.Components.TriggeredThisGame))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.TriggeredThisGame replacement = new BravoNor.Engine.Components.TriggeredThisGame();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.TriggeredThisGame triggeredThisGame = (BravoNor.Engine.Components.TriggeredThisGame) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.TriggeredThisGame triggeredThisGameRead = Read(triggeredThisGame, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = triggeredThisGameRead;
							continue;
						// Field 61 marks OncePerGameCondition. It converts obj independently of
						// OncePerTurnCondition at field 54.
						case 61:
							if (obj != null && !(obj is BravoNor.Engine.Components.OncePerGameCondition))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.OncePerGameCondition replacement = new BravoNor.Engine.Components.OncePerGameCondition();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.OncePerGameCondition oncePerGameCondition = (BravoNor.Engine.Components.OncePerGameCondition) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.OncePerGameCondition oncePerGameConditionRead = Read(oncePerGameCondition, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = oncePerGameConditionRead;
							continue;
						// Field 63 marks DamageEffectRedirector; field 62 has no case.
						case 63:
							if (obj != null && !(obj is BravoNor.Engine.Components.DamageEffectRedirector))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.DamageEffectRedirector replacement = new BravoNor.Engine.Components.DamageEffectRedirector();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.DamageEffectRedirector damageEffectRedirector = (BravoNor.Engine.Components.DamageEffectRedirector) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.DamageEffectRedirector damageEffectRedirectorRead = Read(damageEffectRedirector, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = damageEffectRedirectorRead;
							continue;
						// Field 65 marks MoveTrigger; field 64 has no case.
						case 65:
							if (obj != null && !(obj is BravoNor.Engine.Components.MoveTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.MoveTrigger replacement = new BravoNor.Engine.Components.MoveTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.MoveTrigger moveTrigger = (BravoNor.Engine.Components.MoveTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.MoveTrigger moveTriggerRead = Read(moveTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = moveTriggerRead;
							continue;
						// Field 66 marks DiesWhenDrawingOnEmpyDeck.
						case 66:
							if (obj != null && !(obj is BravoNor.Engine.Components.DiesWhenDrawingOnEmpyDeck))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.DiesWhenDrawingOnEmpyDeck replacement = new BravoNor.Engine.Components.DiesWhenDrawingOnEmpyDeck();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.DiesWhenDrawingOnEmpyDeck diesWhenDrawingOnEmptyDeck = (BravoNor.Engine.Components.DiesWhenDrawingOnEmpyDeck) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.DiesWhenDrawingOnEmpyDeck diesWhenDrawingOnEmptyDeckRead = Read(diesWhenDrawingOnEmptyDeck, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = diesWhenDrawingOnEmptyDeckRead;
							continue;
						// Field 67 marks SuperBlockCard.
						case 67:
							if (obj != null && !(obj is BravoNor.Engine.Components.SuperBlockCard))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.SuperBlockCard replacement = new BravoNor.Engine.Components.SuperBlockCard();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.SuperBlockCard superBlockCard = (BravoNor.Engine.Components.SuperBlockCard) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.SuperBlockCard superBlockCardRead = Read(superBlockCard, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = superBlockCardRead;
							continue;
						// Field 68 marks TurnInterruptTimer.
						case 68:
							if (obj != null && !(obj is BravoNor.Engine.Components.TurnInterruptTimer))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.TurnInterruptTimer replacement = new BravoNor.Engine.Components.TurnInterruptTimer();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.TurnInterruptTimer turnInterruptTimer = (BravoNor.Engine.Components.TurnInterruptTimer) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.TurnInterruptTimer turnInterruptTimerRead = Read(turnInterruptTimer, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = turnInterruptTimerRead;
							continue;
						// Field 69 marks TimedTurns.
						case 69:
							if (obj != null && !(obj is BravoNor.Engine.Components.TimedTurns))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.TimedTurns replacement = new BravoNor.Engine.Components.TimedTurns();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.TimedTurns timedTurns = (BravoNor.Engine.Components.TimedTurns) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.TimedTurns timedTurnsRead = Read(timedTurns, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = timedTurnsRead;
							continue;
						// Field 70 marks Dead.
						case 70:
							if (obj != null && !(obj is BravoNor.Engine.Components.Dead))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Dead replacement = new BravoNor.Engine.Components.Dead();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Dead dead = (BravoNor.Engine.Components.Dead) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Dead deadRead = Read(dead, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = deadRead;
							continue;
						// Field 71 marks Triggered.
						case 71:
							if (obj != null && !(obj is BravoNor.Engine.Components.Triggered))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Triggered replacement = new BravoNor.Engine.Components.Triggered();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Triggered triggered = (BravoNor.Engine.Components.Triggered) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Triggered triggeredRead = Read(triggered, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = triggeredRead;
							continue;
						// Field 72 marks BoardAbility.
						case 72:
							if (obj != null && !(obj is BravoNor.Engine.Components.BoardAbility))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.BoardAbility replacement = new BravoNor.Engine.Components.BoardAbility();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.BoardAbility boardAbility = (BravoNor.Engine.Components.BoardAbility) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.BoardAbility boardAbilityRead = Read(boardAbility, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = boardAbilityRead;
							continue;
						// Field 73 marks PrimarySuperpower.
						case 73:
							if (obj != null && !(obj is BravoNor.Engine.Components.PrimarySuperpower))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.PrimarySuperpower replacement = new BravoNor.Engine.Components.PrimarySuperpower();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.PrimarySuperpower primarySuperpower = (BravoNor.Engine.Components.PrimarySuperpower) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.PrimarySuperpower primarySuperpowerRead = Read(primarySuperpower, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = primarySuperpowerRead;
							continue;
						// Field 74 marks RevealPhaseEndTrigger.
						case 74:
							if (obj != null && !(obj is BravoNor.Engine.Components.RevealPhaseEndTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.RevealPhaseEndTrigger replacement = new BravoNor.Engine.Components.RevealPhaseEndTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.RevealPhaseEndTrigger revealPhaseEndTrigger = (BravoNor.Engine.Components.RevealPhaseEndTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.RevealPhaseEndTrigger revealPhaseEndTriggerRead = Read(revealPhaseEndTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = revealPhaseEndTriggerRead;
							continue;
						// Field 75 marks DeckElement.
						case 75:
							if (obj != null && !(obj is BravoNor.Engine.Components.DeckElement))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.DeckElement replacement = new BravoNor.Engine.Components.DeckElement();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.DeckElement deckElement = (BravoNor.Engine.Components.DeckElement) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.DeckElement deckElementRead = Read(deckElement, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = deckElementRead;
							continue;
						// Field 76 marks Environment from BravoNor.Engine.Components. The full
						// name keeps it apart from System.Environment, which the using System
						// directive also brings into scope; a bare Environment would be ambiguous.
						case 76:
							if (obj != null && !(obj is BravoNor.Engine.Components.Environment))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Environment replacement = new BravoNor.Engine.Components.Environment();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Environment environment = (BravoNor.Engine.Components.Environment) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Environment environmentRead = Read(environment, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = environmentRead;
							continue;
						// Field 77 marks EnterBoardTrigger.
						case 77:
							if (obj != null && !(obj is BravoNor.Engine.Components.EnterBoardTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.EnterBoardTrigger replacement = new BravoNor.Engine.Components.EnterBoardTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.EnterBoardTrigger enterBoardTrigger = (BravoNor.Engine.Components.EnterBoardTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.EnterBoardTrigger enterBoardTriggerRead = Read(enterBoardTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = enterBoardTriggerRead;
							continue;
						// Field 78 marks Unusable.
						case 78:
							if (obj != null && !(obj is BravoNor.Engine.Components.Unusable))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Unusable replacement = new BravoNor.Engine.Components.Unusable();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								// A converted obj carries the merged state, so fields read before
								// this one are kept when the type changes.
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Unusable unusable = (BravoNor.Engine.Components.Unusable) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Unusable unusableRead = Read(unusable, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = unusableRead;
							continue;
						// Field 79 marks DrawCardFromSubsetTrigger.
						case 79:
							if (obj != null && !(obj is BravoNor.Engine.Components.DrawCardFromSubsetTrigger))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.DrawCardFromSubsetTrigger replacement = new BravoNor.Engine.Components.DrawCardFromSubsetTrigger();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.DrawCardFromSubsetTrigger drawCardFromSubsetTrigger = (BravoNor.Engine.Components.DrawCardFromSubsetTrigger) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.DrawCardFromSubsetTrigger drawCardFromSubsetTriggerRead = Read(drawCardFromSubsetTrigger, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							obj = drawCardFromSubsetTriggerRead;
							continue;
						// Field 80 marks Blocking, the highest field number handled here; any
						// header above 80 goes to the skip path.
						case 80:
							if (obj != null && !(obj is BravoNor.Engine.Components.Blocking))
							{
								ProtoBuf.ProtoReader mergeReader = reader;
								BravoNor.Engine.Components.MarkerComponent original = obj;
								BravoNor.Engine.Components.Blocking replacement = new BravoNor.Engine.Components.Blocking();
								ProtoBuf.ProtoReader.NoteObject(replacement, reader);
								obj = (BravoNor.Engine.Components.MarkerComponent) ProtoBuf.ProtoReader.Merge(mergeReader, original, replacement);
							}
							BravoNor.Engine.Components.Blocking blocking = (BravoNor.Engine.Components.Blocking) obj;
							token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
							BravoNor.Engine.Components.Blocking blockingRead = Read(blocking, reader);
							ProtoBuf.ProtoReader.EndSubItem(token2, reader);
							// After the last case, every header with no matching case drops
							// through to the code below the switch.
							obj = blockingRead;
							continue;
					}
					// This point is reached only for a field number with no case. obj is created
					// first so that a message holding only unknown fields still yields an
					// instance, registered with the reader like the subtype replacements.
					if (obj == null)
					{
						// Only the base type can be built here, because no subtype field has said
						// which type is wanted. A later subtype field can still convert this
						// instance through Merge.
						BravoNor.Engine.Components.MarkerComponent marker = new BravoNor.Engine.Components.MarkerComponent();
						ProtoBuf.ProtoReader.NoteObject(marker, reader);
						obj = marker;
					}
					// SkipField consumes the unrecognized field's payload, whatever its wire type,
					// so the next ReadFieldHeader starts on a real header instead of misreading
					// payload bytes.
					reader.SkipField();
				}
				// This covers a message with no fields at all and a subtype reader that returned
				// null; either way the caller gets a plain MarkerComponent. For example, an empty
				// sub-item makes ReadFieldHeader return 0 at once, so the loop body never runs and
				// this branch builds the instance.
				if (obj == null)
				{
					BravoNor.Engine.Components.MarkerComponent marker = new BravoNor.Engine.Components.MarkerComponent();
					ProtoBuf.ProtoReader.NoteObject(marker, reader);
					obj = marker;
				}
				// obj's runtime type is the subtype named by the last subtype field read, or a
				// plain MarkerComponent when no subtype field produced an instance.
				return obj;
			}
}
