/*
 * Reads one protobuf-encoded EntityQuery from a ProtoReader, picking the concrete query class from
 * the number of the field that wraps its contents. Field numbers 1 to 59, apart from 23 and 27,
 * each stand for one subclass. For each such field the loop either keeps the current object or
 * replaces it with an instance of that subclass. It then opens the field as a sub-item, reads it
 * through the most specific Read overload for that subclass, and closes the sub-item. Unknown
 * fields are skipped once an object exists, and the method throws rather than return null when no
 * object was ever produced.
 */
using ProtoBuf;
using ProtoBuf.Meta;

using BravoNor.Engine;
using Queries = BravoNor.Engine.Queries;
	public sealed partial class BitSmasher: TypeModel {

		/// <summary>
		/// Returns obj, or the subclass instance that took its place, after consuming fields up to
		/// the end of the current message. A null obj is accepted on entry; the first subtype field
		/// then reads into a null reference of that subtype and keeps whatever comes back. The
		/// result can be a different object from the argument, so callers must use the return value
		/// and not their original reference.
		/// </summary>
		private static EntityQuery Read(EntityQuery obj, ProtoReader source) {
			// num holds the field number of the header just read; ReadFieldHeader returns 0 once
			// no field is left in the current message or sub-item, and that ends the loop.
			int num;
			// ReadFieldHeader also records the wire type of the field it read, and the
			// StartSubItem or SkipField call in the chosen branch relies on it, so each iteration
			// must consume exactly the field whose header was just read.
			while ((num = source.ReadFieldHeader()) > 0) {
				// val carries the token from StartSubItem to the matching EndSubItem inside the
				// same case; it is shared by all branches but never outlives one iteration.
				SubItemToken val;
				// Field numbers map one to one onto query subclasses. A repeated number reads
				// again into the same instance, while a different number converts the current
				// object first. For example, fields 3 and then 7 leave obj as an OpponentQuery
				// that went through Merge with the NotQuery read first.
				switch (num) {
					// Field 1 selects CompositeQuery; a null obj, or one already of that class,
					// goes straight to the nested read.
					case 1:
						// Only a non-null object of another class reaches this branch. Unlike
						// every other case, no new instance is made here:
						// TypeModel.ThrowCannotCreateInstance throws, so a CompositeQuery can only
						// come from a null obj or one that already has that class.
						if ((object)obj != null && (object)(obj as Queries.CompositeQuery) == null) {
							TypeModel.ThrowCannotCreateInstance(typeof(Queries.CompositeQuery));
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)null);
						}
						// When obj is null this cast yields a null CompositeQuery, and that null
						// is what the nested Read receives.
						Queries.CompositeQuery obj2 = (Queries.CompositeQuery)(object)obj;
						// StartSubItem moves the reader into the nested payload of field 1, so the
						// nested Read sees only the subtype's own fields and stops at that
						// payload's end.
						val = ProtoReader.StartSubItem(source);
						// Overload resolution happens at compile time on the CompositeQuery-typed
						// argument. The result replaces obj2 because the nested read may return a
						// new instance.
						obj2 = Read(obj2, source);
						// EndSubItem takes the token from StartSubItem and returns the reader's
						// scope to the outer message, so the next ReadFieldHeader sees the fields
						// that follow field 1.
						ProtoReader.EndSubItem(val, source);
						// Widening back to EntityQuery keeps a single obj variable across loop
						// iterations, so a later field can see or convert this instance.
						obj = (EntityQuery)(object)obj2;
						break;
					case 2:
						// From field 2 onward every case has this shape: when an object of another
						// class already exists, a fresh instance of the field's class is made to
						// take its place.
						if ((object)obj != null && (object)(obj as Queries.OnTerrainQuery) == null) {
							// The instance comes from its parameterless constructor, so whatever
							// defaults that constructor sets are in place before anything is
							// merged or read into it.
							Queries.OnTerrainQuery created3 = new Queries.OnTerrainQuery();
							// NoteObject registers the new instance with the reader before Merge
							// and the nested Read touch it.
							ProtoReader.NoteObject((object)created3, source);
							// Merge is given the old object and the new OnTerrainQuery, and its
							// result becomes obj, so the cast below sees the new class. For
							// example, if a SelfQuery from field 8 came first and field 2 now
							// arrives, obj ends as an OnTerrainQuery.
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created3);
						}
						// At this point obj is null, already an OnTerrainQuery, or the result of
						// Merge; the cast succeeds in the first two cases and in the third
						// whenever Merge returns the instance it was given.
						Queries.OnTerrainQuery obj3 = (Queries.OnTerrainQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj3 = Read(obj3, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj3;
						break;
					// Field 3 selects NotQuery. Conversion happens before StartSubItem, so
					// everything inside this sub-item goes into the NotQuery and not into the
					// object that held earlier fields.
					case 3:
						if ((object)obj != null && (object)(obj as Queries.NotQuery) == null) {
							Queries.NotQuery created4 = new Queries.NotQuery();
							ProtoReader.NoteObject((object)created4, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created4);
						}
						Queries.NotQuery obj4 = (Queries.NotQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj4 = Read(obj4, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj4;
						break;
					// Field 4 selects EffectSourceQuery. A second field 4 in the same message
					// finds obj already of this class, so creation and Merge are skipped and the
					// new sub-item is read into the same instance.
					case 4:
						if ((object)obj != null && (object)(obj as Queries.EffectSourceQuery) == null) {
							Queries.EffectSourceQuery created5 = new Queries.EffectSourceQuery();
							ProtoReader.NoteObject((object)created5, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created5);
						}
						Queries.EffectSourceQuery obj5 = (Queries.EffectSourceQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj5 = Read(obj5, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj5;
						break;
					// Field 5 traced with obj null on entry and a stream holding only this field:
					// the condition is false, the cast gives null, the nested Read returns an
					// instance, EndSubItem closes the payload, the next header is 0, and that
					// instance is returned.
					case 5:
						if ((object)obj != null && (object)(obj as Queries.EffectEntityOwnerWillTriggerEffectsQuery) == null) {
							Queries.EffectEntityOwnerWillTriggerEffectsQuery created6 = new Queries.EffectEntityOwnerWillTriggerEffectsQuery();
							ProtoReader.NoteObject((object)created6, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created6);
						}
						Queries.EffectEntityOwnerWillTriggerEffectsQuery obj6 = (Queries.EffectEntityOwnerWillTriggerEffectsQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj6 = Read(obj6, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj6;
						break;
					// Field 6 selects LaneWithoutFighterForPlayerQuery. Each created local,
					// created7 here, lives only inside its own branch; obj is the only variable
					// that carries state from one loop iteration to the next.
					case 6:
						if ((object)obj != null && (object)(obj as Queries.LaneWithoutFighterForPlayerQuery) == null) {
							Queries.LaneWithoutFighterForPlayerQuery created7 = new Queries.LaneWithoutFighterForPlayerQuery();
							ProtoReader.NoteObject((object)created7, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created7);
						}
						Queries.LaneWithoutFighterForPlayerQuery obj7 = (Queries.LaneWithoutFighterForPlayerQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj7 = Read(obj7, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj7;
						break;
					case 7:
						if ((object)obj != null && (object)(obj as Queries.OpponentQuery) == null) {
							Queries.OpponentQuery created8 = new Queries.OpponentQuery();
							ProtoReader.NoteObject((object)created8, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created8);
						}
						Queries.OpponentQuery obj8 = (Queries.OpponentQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj8 = Read(obj8, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj8;
						break;
					// Field 8 selects SelfQuery. If obj is an OpponentQuery from field 7 when
					// field 8 arrives, a SelfQuery is created, noted and merged, and then filled
					// from this sub-item.
					case 8:
						if ((object)obj != null && (object)(obj as Queries.SelfQuery) == null) {
							Queries.SelfQuery created9 = new Queries.SelfQuery();
							ProtoReader.NoteObject((object)created9, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created9);
						}
						Queries.SelfQuery obj9 = (Queries.SelfQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj9 = Read(obj9, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj9;
						break;
					case 9:
						if ((object)obj != null && (object)(obj as Queries.EffectEntityOwnerIsAliveQuery) == null) {
							Queries.EffectEntityOwnerIsAliveQuery created10 = new Queries.EffectEntityOwnerIsAliveQuery();
							ProtoReader.NoteObject((object)created10, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created10);
						}
						Queries.EffectEntityOwnerIsAliveQuery obj10 = (Queries.EffectEntityOwnerIsAliveQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj10 = Read(obj10, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj10;
						break;
					// Field 10 selects HasComponentQuery and field 16 selects LacksComponentQuery.
					// These are separate classes, and moving from one to the other goes through
					// the same create, note and merge steps as any other pair.
					case 10:
						if ((object)obj != null && (object)(obj as Queries.HasComponentQuery) == null) {
							Queries.HasComponentQuery created11 = new Queries.HasComponentQuery();
							ProtoReader.NoteObject((object)created11, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created11);
						}
						Queries.HasComponentQuery obj11 = (Queries.HasComponentQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj11 = Read(obj11, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj11;
						break;
					case 11:
						if ((object)obj != null && (object)(obj as Queries.InLaneQuery) == null) {
							Queries.InLaneQuery created12 = new Queries.InLaneQuery();
							ProtoReader.NoteObject((object)created12, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created12);
						}
						Queries.InLaneQuery obj12 = (Queries.InLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj12 = Read(obj12, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj12;
						break;
					// Field 12 yields a NullQuery object, not a null reference, so a message made
					// only of field 12 passes the null check after the loop.
					case 12:
						if ((object)obj != null && (object)(obj as Queries.NullQuery) == null) {
							Queries.NullQuery created13 = new Queries.NullQuery();
							ProtoReader.NoteObject((object)created13, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created13);
						}
						Queries.NullQuery obj13 = (Queries.NullQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj13 = Read(obj13, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj13;
						break;
					// Field 13 selects TargetQuery. The branch does not depend on what field came
					// before it beyond the class of obj, so field order only matters where it
					// changes which class obj ends up as.
					case 13:
						if ((object)obj != null && (object)(obj as Queries.TargetQuery) == null) {
							Queries.TargetQuery created14 = new Queries.TargetQuery();
							ProtoReader.NoteObject((object)created14, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created14);
						}
						Queries.TargetQuery obj14 = (Queries.TargetQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj14 = Read(obj14, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj14;
						break;
					case 14:
						if ((object)obj != null && (object)(obj as Queries.ZeroHealthQuery) == null) {
							Queries.ZeroHealthQuery created15 = new Queries.ZeroHealthQuery();
							ProtoReader.NoteObject((object)created15, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created15);
						}
						Queries.ZeroHealthQuery obj15 = (Queries.ZeroHealthQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj15 = Read(obj15, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj15;
						break;
					case 15:
						if ((object)obj != null && (object)(obj as Queries.LaneOfIndexQuery) == null) {
							Queries.LaneOfIndexQuery created16 = new Queries.LaneOfIndexQuery();
							ProtoReader.NoteObject((object)created16, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created16);
						}
						Queries.LaneOfIndexQuery obj16 = (Queries.LaneOfIndexQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj16 = Read(obj16, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj16;
						break;
					case 16:
						if ((object)obj != null && (object)(obj as Queries.LacksComponentQuery) == null) {
							Queries.LacksComponentQuery created17 = new Queries.LacksComponentQuery();
							ProtoReader.NoteObject((object)created17, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created17);
						}
						Queries.LacksComponentQuery obj17 = (Queries.LacksComponentQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj17 = Read(obj17, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj17;
						break;
					case 17:
						if ((object)obj != null && (object)(obj as Queries.WillTriggerEffectsQuery) == null) {
							Queries.WillTriggerEffectsQuery created18 = new Queries.WillTriggerEffectsQuery();
							ProtoReader.NoteObject((object)created18, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created18);
						}
						Queries.WillTriggerEffectsQuery obj18 = (Queries.WillTriggerEffectsQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj18 = Read(obj18, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj18;
						break;
					case 18:
						if ((object)obj != null && (object)(obj as Queries.FighterQuery) == null) {
							Queries.FighterQuery created19 = new Queries.FighterQuery();
							ProtoReader.NoteObject((object)created19, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created19);
						}
						Queries.FighterQuery obj19 = (Queries.FighterQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj19 = Read(obj19, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj19;
						break;
					case 19:
						if ((object)obj != null && (object)(obj as Queries.IsTargetableInFieldOfPlayQuery) == null) {
							Queries.IsTargetableInFieldOfPlayQuery created20 = new Queries.IsTargetableInFieldOfPlayQuery();
							ProtoReader.NoteObject((object)created20, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created20);
						}
						Queries.IsTargetableInFieldOfPlayQuery obj20 = (Queries.IsTargetableInFieldOfPlayQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj20 = Read(obj20, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj20;
						break;
					case 20:
						if ((object)obj != null && (object)(obj as Queries.OpenLaneQuery) == null) {
							Queries.OpenLaneQuery created21 = new Queries.OpenLaneQuery();
							ProtoReader.NoteObject((object)created21, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created21);
						}
						Queries.OpenLaneQuery obj21 = (Queries.OpenLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj21 = Read(obj21, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj21;
						break;
					case 21:
						if ((object)obj != null && (object)(obj as Queries.SubtypeQuery) == null) {
							Queries.SubtypeQuery created22 = new Queries.SubtypeQuery();
							ProtoReader.NoteObject((object)created22, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created22);
						}
						Queries.SubtypeQuery obj22 = (Queries.SubtypeQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj22 = Read(obj22, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj22;
						break;
					// Field 22 is the last number in the unbroken run that starts at 1; from here
					// on the numbering has gaps.
					case 22:
						if ((object)obj != null && (object)(obj as Queries.CustomTagQuery) == null) {
							Queries.CustomTagQuery created23 = new Queries.CustomTagQuery();
							ProtoReader.NoteObject((object)created23, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created23);
						}
						Queries.CustomTagQuery obj23 = (Queries.CustomTagQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj23 = Read(obj23, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj23;
						break;
					// No case handles 23, so this branch is for field 24. A field 23 falls to the
					// default branch: it is skipped when obj exists and throws when it does not.
					case 24:
						if ((object)obj != null && (object)(obj as Queries.SameLaneQuery) == null) {
							Queries.SameLaneQuery created24 = new Queries.SameLaneQuery();
							ProtoReader.NoteObject((object)created24, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created24);
						}
						Queries.SameLaneQuery obj24 = (Queries.SameLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj24 = Read(obj24, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj24;
						break;
					case 25:
						if ((object)obj != null && (object)(obj as Queries.InSameLaneQuery) == null) {
							Queries.InSameLaneQuery created25 = new Queries.InSameLaneQuery();
							ProtoReader.NoteObject((object)created25, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created25);
						}
						Queries.InSameLaneQuery obj25 = (Queries.InSameLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj25 = Read(obj25, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj25;
						break;
					case 26:
						if ((object)obj != null && (object)(obj as Queries.SameLaneAsTargetQuery) == null) {
							Queries.SameLaneAsTargetQuery created26 = new Queries.SameLaneAsTargetQuery();
							ProtoReader.NoteObject((object)created26, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created26);
						}
						Queries.SameLaneAsTargetQuery obj26 = (Queries.SameLaneAsTargetQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj26 = Read(obj26, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj26;
						break;
					// No case handles 27 either, so this branch is for field 28, and field 27 is
					// treated like any other unknown number.
					case 28:
						if ((object)obj != null && (object)(obj as Queries.InAdjacentLaneQuery) == null) {
							Queries.InAdjacentLaneQuery created27 = new Queries.InAdjacentLaneQuery();
							ProtoReader.NoteObject((object)created27, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created27);
						}
						Queries.InAdjacentLaneQuery obj27 = (Queries.InAdjacentLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj27 = Read(obj27, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj27;
						break;
					case 29:
						if ((object)obj != null && (object)(obj as Queries.InFrontSameLaneQuery) == null) {
							Queries.InFrontSameLaneQuery created28 = new Queries.InFrontSameLaneQuery();
							ProtoReader.NoteObject((object)created28, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created28);
						}
						Queries.InFrontSameLaneQuery obj28 = (Queries.InFrontSameLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj28 = Read(obj28, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj28;
						break;
					case 30:
						if ((object)obj != null && (object)(obj as Queries.BehindSameLaneQuery) == null) {
							Queries.BehindSameLaneQuery created29 = new Queries.BehindSameLaneQuery();
							ProtoReader.NoteObject((object)created29, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created29);
						}
						Queries.BehindSameLaneQuery obj29 = (Queries.BehindSameLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj29 = Read(obj29, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj29;
						break;
					case 31:
						if ((object)obj != null && (object)(obj as Queries.InUnopposedLaneQuery) == null) {
							Queries.InUnopposedLaneQuery created30 = new Queries.InUnopposedLaneQuery();
							ProtoReader.NoteObject((object)created30, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created30);
						}
						Queries.InUnopposedLaneQuery obj30 = (Queries.InUnopposedLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj30 = Read(obj30, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj30;
						break;
					case 32:
						if ((object)obj != null && (object)(obj as Queries.SourceQuery) == null) {
							Queries.SourceQuery created31 = new Queries.SourceQuery();
							ProtoReader.NoteObject((object)created31, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created31);
						}
						Queries.SourceQuery obj31 = (Queries.SourceQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj31 = Read(obj31, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj31;
						break;
					// Fields 33, 34, 35, 42, 52 and 57 each select a different comparison class.
					// The payload of one is never read as another; switching between them goes
					// through creation and Merge like every other pair.
					case 33:
						if ((object)obj != null && (object)(obj as Queries.AttackComparisonQuery) == null) {
							Queries.AttackComparisonQuery created32 = new Queries.AttackComparisonQuery();
							ProtoReader.NoteObject((object)created32, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created32);
						}
						Queries.AttackComparisonQuery obj32 = (Queries.AttackComparisonQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj32 = Read(obj32, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj32;
						break;
					case 34:
						if ((object)obj != null && (object)(obj as Queries.HealthComparisonQuery) == null) {
							Queries.HealthComparisonQuery created33 = new Queries.HealthComparisonQuery();
							ProtoReader.NoteObject((object)created33, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created33);
						}
						Queries.HealthComparisonQuery obj33 = (Queries.HealthComparisonQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj33 = Read(obj33, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj33;
						break;
					case 35:
						if ((object)obj != null && (object)(obj as Queries.SunCounterComparisonQuery) == null) {
							Queries.SunCounterComparisonQuery created34 = new Queries.SunCounterComparisonQuery();
							ProtoReader.NoteObject((object)created34, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created34);
						}
						Queries.SunCounterComparisonQuery obj34 = (Queries.SunCounterComparisonQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj34 = Read(obj34, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj34;
						break;
					case 36:
						if ((object)obj != null && (object)(obj as Queries.IsAliveQuery) == null) {
							Queries.IsAliveQuery created35 = new Queries.IsAliveQuery();
							ProtoReader.NoteObject((object)created35, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created35);
						}
						Queries.IsAliveQuery obj35 = (Queries.IsAliveQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj35 = Read(obj35, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj35;
						break;
					// Field 37 selects InHandQuery. Its sub-item is bounded by StartSubItem, so an
					// over-long or short payload is caught at EndSubItem rather than bleeding into
					// the next field.
					case 37:
						if ((object)obj != null && (object)(obj as Queries.InHandQuery) == null) {
							Queries.InHandQuery created36 = new Queries.InHandQuery();
							ProtoReader.NoteObject((object)created36, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created36);
						}
						Queries.InHandQuery obj36 = (Queries.InHandQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj36 = Read(obj36, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj36;
						break;
					case 38:
						if ((object)obj != null && (object)(obj as Queries.AdjacentLaneQuery) == null) {
							Queries.AdjacentLaneQuery created37 = new Queries.AdjacentLaneQuery();
							ProtoReader.NoteObject((object)created37, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created37);
						}
						Queries.AdjacentLaneQuery obj37 = (Queries.AdjacentLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj37 = Read(obj37, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj37;
						break;
					case 39:
						if ((object)obj != null && (object)(obj as Queries.TrickQuery) == null) {
							Queries.TrickQuery created38 = new Queries.TrickQuery();
							ProtoReader.NoteObject((object)created38, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created38);
						}
						Queries.TrickQuery obj38 = (Queries.TrickQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj38 = Read(obj38, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj38;
						break;
					case 40:
						if ((object)obj != null && (object)(obj as Queries.InLaneSameAsLaneQuery) == null) {
							Queries.InLaneSameAsLaneQuery created39 = new Queries.InLaneSameAsLaneQuery();
							ProtoReader.NoteObject((object)created39, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created39);
						}
						Queries.InLaneSameAsLaneQuery obj39 = (Queries.InLaneSameAsLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj39 = Read(obj39, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj39;
						break;
					case 41:
						if ((object)obj != null && (object)(obj as Queries.InLaneAdjacentToLaneQuery) == null) {
							Queries.InLaneAdjacentToLaneQuery created40 = new Queries.InLaneAdjacentToLaneQuery();
							ProtoReader.NoteObject((object)created40, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created40);
						}
						Queries.InLaneAdjacentToLaneQuery obj40 = (Queries.InLaneAdjacentToLaneQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj40 = Read(obj40, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj40;
						break;
					case 42:
						if ((object)obj != null && (object)(obj as Queries.DamageTakenComparisonQuery) == null) {
							Queries.DamageTakenComparisonQuery created41 = new Queries.DamageTakenComparisonQuery();
							ProtoReader.NoteObject((object)created41, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created41);
						}
						Queries.DamageTakenComparisonQuery obj41 = (Queries.DamageTakenComparisonQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj41 = Read(obj41, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj41;
						break;
					case 43:
						if ((object)obj != null && (object)(obj as Queries.PlayerWithEmptyDeckQuery) == null) {
							Queries.PlayerWithEmptyDeckQuery created42 = new Queries.PlayerWithEmptyDeckQuery();
							ProtoReader.NoteObject((object)created42, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created42);
						}
						Queries.PlayerWithEmptyDeckQuery obj42 = (Queries.PlayerWithEmptyDeckQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj42 = Read(obj42, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj42;
						break;
					// Field 44 selects IsActiveQuery; like each branch, it leaves the reader
					// positioned just after its own field when it breaks.
					case 44:
						if ((object)obj != null && (object)(obj as Queries.IsActiveQuery) == null) {
							Queries.IsActiveQuery created43 = new Queries.IsActiveQuery();
							ProtoReader.NoteObject((object)created43, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created43);
						}
						Queries.IsActiveQuery obj43 = (Queries.IsActiveQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj43 = Read(obj43, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj43;
						break;
					case 45:
						if ((object)obj != null && (object)(obj as Queries.WillTriggerOnDeathEffectsQuery) == null) {
							Queries.WillTriggerOnDeathEffectsQuery created44 = new Queries.WillTriggerOnDeathEffectsQuery();
							ProtoReader.NoteObject((object)created44, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created44);
						}
						Queries.WillTriggerOnDeathEffectsQuery obj44 = (Queries.WillTriggerOnDeathEffectsQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj44 = Read(obj44, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj44;
						break;
					case 46:
						if ((object)obj != null && (object)(obj as Queries.ModifiedAttackQuery) == null) {
							Queries.ModifiedAttackQuery created45 = new Queries.ModifiedAttackQuery();
							ProtoReader.NoteObject((object)created45, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created45);
						}
						Queries.ModifiedAttackQuery obj45 = (Queries.ModifiedAttackQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj45 = Read(obj45, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj45;
						break;
					case 47:
						if ((object)obj != null && (object)(obj as Queries.ModifiedHealthQuery) == null) {
							Queries.ModifiedHealthQuery created46 = new Queries.ModifiedHealthQuery();
							ProtoReader.NoteObject((object)created46, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created46);
						}
						Queries.ModifiedHealthQuery obj46 = (Queries.ModifiedHealthQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj46 = Read(obj46, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj46;
						break;
					// Field 48 selects CardGuidQuery. The nested read gets the CardGuidQuery-typed
					// reference, so a CardGuidQuery that was already present keeps its previously
					// read data when a second field 48 arrives.
					case 48:
						if ((object)obj != null && (object)(obj as Queries.CardGuidQuery) == null) {
							Queries.CardGuidQuery created47 = new Queries.CardGuidQuery();
							ProtoReader.NoteObject((object)created47, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created47);
						}
						Queries.CardGuidQuery obj47 = (Queries.CardGuidQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj47 = Read(obj47, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj47;
						break;
					case 49:
						if ((object)obj != null && (object)(obj as Queries.HasNamedAbilityQuery) == null) {
							Queries.HasNamedAbilityQuery created48 = new Queries.HasNamedAbilityQuery();
							ProtoReader.NoteObject((object)created48, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created48);
						}
						Queries.HasNamedAbilityQuery obj48 = (Queries.HasNamedAbilityQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj48 = Read(obj48, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj48;
						break;
					case 50:
						if ((object)obj != null && (object)(obj as Queries.CardsInHandQuery) == null) {
							Queries.CardsInHandQuery created49 = new Queries.CardsInHandQuery();
							ProtoReader.NoteObject((object)created49, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created49);
						}
						Queries.CardsInHandQuery obj49 = (Queries.CardsInHandQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj49 = Read(obj49, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj49;
						break;
					case 51:
						if ((object)obj != null && (object)(obj as Queries.LaneWithTeamupQuery) == null) {
							Queries.LaneWithTeamupQuery created50 = new Queries.LaneWithTeamupQuery();
							ProtoReader.NoteObject((object)created50, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created50);
						}
						Queries.LaneWithTeamupQuery obj50 = (Queries.LaneWithTeamupQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj50 = Read(obj50, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj50;
						break;
					case 52:
						if ((object)obj != null && (object)(obj as Queries.SunCostComparisonQuery) == null) {
							Queries.SunCostComparisonQuery created51 = new Queries.SunCostComparisonQuery();
							ProtoReader.NoteObject((object)created51, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created51);
						}
						Queries.SunCostComparisonQuery obj51 = (Queries.SunCostComparisonQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj51 = Read(obj51, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj51;
						break;
					case 53:
						if ((object)obj != null && (object)(obj as Queries.KilledByQuery) == null) {
							Queries.KilledByQuery created52 = new Queries.KilledByQuery();
							ProtoReader.NoteObject((object)created52, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created52);
						}
						Queries.KilledByQuery obj52 = (Queries.KilledByQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj52 = Read(obj52, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj52;
						break;
					case 54:
						if ((object)obj != null && (object)(obj as Queries.TargetableInPlayFighterQuery) == null) {
							Queries.TargetableInPlayFighterQuery created53 = new Queries.TargetableInPlayFighterQuery();
							ProtoReader.NoteObject((object)created53, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created53);
						}
						Queries.TargetableInPlayFighterQuery obj53 = (Queries.TargetableInPlayFighterQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj53 = Read(obj53, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj53;
						break;
					// Field 55 selects SubsetQuery. Like field 1 it nests another level of
					// reading, but unlike field 1 it can replace an existing object of a different
					// class.
					case 55:
						if ((object)obj != null && (object)(obj as Queries.SubsetQuery) == null) {
							Queries.SubsetQuery created54 = new Queries.SubsetQuery();
							ProtoReader.NoteObject((object)created54, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created54);
						}
						Queries.SubsetQuery obj54 = (Queries.SubsetQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj54 = Read(obj54, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj54;
						break;
					case 56:
						if ((object)obj != null && (object)(obj as Queries.AlwaysMatchesQuery) == null) {
							Queries.AlwaysMatchesQuery created55 = new Queries.AlwaysMatchesQuery();
							ProtoReader.NoteObject((object)created55, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created55);
						}
						Queries.AlwaysMatchesQuery obj55 = (Queries.AlwaysMatchesQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj55 = Read(obj55, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj55;
						break;
					case 57:
						if ((object)obj != null && (object)(obj as Queries.SunCostPlusNComparisonQuery) == null) {
							Queries.SunCostPlusNComparisonQuery created56 = new Queries.SunCostPlusNComparisonQuery();
							ProtoReader.NoteObject((object)created56, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created56);
						}
						Queries.SunCostPlusNComparisonQuery obj56 = (Queries.SunCostPlusNComparisonQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj56 = Read(obj56, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj56;
						break;
					case 58:
						if ((object)obj != null && (object)(obj as Queries.TurnCountQuery) == null) {
							Queries.TurnCountQuery created57 = new Queries.TurnCountQuery();
							ProtoReader.NoteObject((object)created57, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created57);
						}
						Queries.TurnCountQuery obj57 = (Queries.TurnCountQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj57 = Read(obj57, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj57;
						break;
					// Field 59 is the highest number handled; any larger field number, as well as
					// 23 and 27, reaches the default branch.
					case 59:
						if ((object)obj != null && (object)(obj as Queries.DrawnCardQuery) == null) {
							Queries.DrawnCardQuery created58 = new Queries.DrawnCardQuery();
							ProtoReader.NoteObject((object)created58, source);
							obj = (EntityQuery)ProtoReader.Merge(source, (object)obj, (object)created58);
						}
						Queries.DrawnCardQuery obj58 = (Queries.DrawnCardQuery)(object)obj;
						val = ProtoReader.StartSubItem(source);
						obj58 = Read(obj58, source);
						ProtoReader.EndSubItem(val, source);
						obj = (EntityQuery)(object)obj58;
						break;
					// The default branch handles every field number without a case, keeping
					// unknown data from stopping the read when an object already exists.
					default:
						// With no object yet there is nothing to keep unknown data beside, and the
						// base type is not constructed here, so an unknown field that comes before
						// any subtype field throws instead of being skipped. For example, headers
						// 99 then 8 with obj null throw at 99.
						if (obj == null) {
							TypeModel.ThrowCannotCreateInstance(typeof(EntityQuery));
							obj = null;
						}
						// SkipField consumes the unknown field's payload according to its wire
						// type, so later known fields are still read; obj is unchanged.
						source.SkipField();
						break;
				}
			}
			// obj is still null here only when none was passed in and no subtype field was read,
			// as with a zero-length message; that case throws instead of returning null.
			if (obj == null) {
				TypeModel.ThrowCannotCreateInstance(typeof(EntityQuery));
				obj = null;
			}
			// Returns the current instance, which after a conversion is the replacement and not
			// the object that came in.
			return obj;
		}


	}
