/*
 * Reads and writes a set of engine component types as protocol-buffer messages whose fields are
 * all discarded, as static overloads on a TypeModel subclass. Each Write only confirms that the
 * object's runtime type is exactly the declared type and puts nothing into the writer, so a
 * matching component goes out as an empty message. Each Read walks the incoming field headers,
 * skips every field, and returns a non-null instance. A caller-supplied object is kept as is;
 * otherwise a new one is built with its parameterless constructor, either on the first field or
 * after an empty message, and registered with the reader through NoteObject. The overloads share
 * no state, and which one runs is picked by the static parameter type at the call site.
 */
using ProtoBuf;

public sealed partial class BitSmasher
	: ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Returns the existing instance when one is passed in, so reading into an object merges into
	/// it rather than replacing it. Because every field is skipped, such a merge leaves the object
	/// untouched.
	/// </summary>
	private static global::BravoNor.Engine.Components.SlowEffectDescriptor Read(global::BravoNor.Engine.Components.SlowEffectDescriptor value, global::ProtoBuf.ProtoReader source)
	{
		// num receives each field header only to drive the loop condition; the loop body reads no
		// field by number, so every tag takes the same skip path.
		int num;
		// ReadFieldHeader returns a positive field number for each field and zero when the current
		// message ends, so the loop runs once per field. For a message holding fields 1 and 4 it
		// runs twice, then stops on the zero.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			// Creation waits until a field actually arrives; when value was supplied, this block
			// never runs and the caller's object is kept.
			if (value == null)
			{
				global::BravoNor.Engine.Components.SlowEffectDescriptor slowEffectDescriptor = new global::BravoNor.Engine.Components.SlowEffectDescriptor();
				// NoteObject registers the fresh instance with the reader before the rest of the
				// message is consumed, so the reader knows which object this message is being read
				// into.
				global::ProtoBuf.ProtoReader.NoteObject(slowEffectDescriptor, source);
				value = slowEffectDescriptor;
			}
			// SkipField consumes the field's payload according to its wire type, whatever the
			// field number, which keeps the reader aligned on the next header. Without it, the
			// next ReadFieldHeader would parse payload bytes as a header.
			source.SkipField();
		}
		// Reached with value still null only when the message had no fields: ReadFieldHeader
		// returned zero at once and the loop body never ran. This fallback ensures the method
		// never returns null.
		if (value == null)
		{
			global::BravoNor.Engine.Components.SlowEffectDescriptor slowEffectDescriptor2 = new global::BravoNor.Engine.Components.SlowEffectDescriptor();
			global::ProtoBuf.ProtoReader.NoteObject(slowEffectDescriptor2, source);
			value = slowEffectDescriptor2;
		}
		// Either the caller's object or one new default instance, registered once. The two null
		// checks make the two creation sites mutually exclusive.
		return value;
	}

	/// <summary>
	/// Emits nothing into dest. The method ends after the type check, so a SuperpowerPoolElement is
	/// written as an empty message, and the matching Read recreates it with default values.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.SuperpowerPoolElement value, global::ProtoBuf.ProtoWriter dest)
	{
		// The comparison is exact, not an is-check, so any subclass of SuperpowerPoolElement fails
		// here. A null value fails even earlier, because calling GetType on null throws
		// NullReferenceException.
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.SuperpowerPoolElement))
		{
			// ThrowUnexpectedSubtype is a TypeModel helper that throws, reporting the expected
			// type and the actual runtime type. This keeps a derived instance from being written
			// under the base type's empty layout.
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.SuperpowerPoolElement), value.GetType());
		}
	}

	/// <summary>
	/// Trace for an empty SuperpowerPoolElement message with value null: ReadFieldHeader returns 0
	/// and the loop is skipped. The fallback block below then builds, registers and returns a new
	/// instance.
	/// </summary>
	private static global::BravoNor.Engine.Components.SuperpowerPoolElement Read(global::BravoNor.Engine.Components.SuperpowerPoolElement value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.SuperpowerPoolElement superpowerPoolElement = new global::BravoNor.Engine.Components.SuperpowerPoolElement();
				global::ProtoBuf.ProtoReader.NoteObject(superpowerPoolElement, source);
				value = superpowerPoolElement;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.SuperpowerPoolElement superpowerPoolElement2 = new global::BravoNor.Engine.Components.SuperpowerPoolElement();
			global::ProtoBuf.ProtoReader.NoteObject(superpowerPoolElement2, source);
			value = superpowerPoolElement2;
		}
		return value;
	}

	/// <summary>
	/// The type check is the whole method. dest is passed through untouched, so writing a Surprise
	/// adds no field data to the stream.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.Surprise value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.Surprise))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Surprise), value.GetType());
		}
	}

	/// <summary>
	/// With a caller-supplied Surprise and a message carrying three fields, the loop skips all
	/// three and neither creation block runs. The same object comes back with its state as it was.
	/// </summary>
	private static global::BravoNor.Engine.Components.Surprise Read(global::BravoNor.Engine.Components.Surprise value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.Surprise surprise = new global::BravoNor.Engine.Components.Surprise();
				global::ProtoBuf.ProtoReader.NoteObject(surprise, source);
				value = surprise;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.Surprise surprise2 = new global::BravoNor.Engine.Components.Surprise();
			global::ProtoBuf.ProtoReader.NoteObject(surprise2, source);
			value = surprise2;
		}
		return value;
	}

	/// <summary>
	/// Because Write adds nothing and Read ignores every field, a TargetedEffectComponent comes
	/// back from a round trip only as a fresh default-constructed object. Values set on it before
	/// writing are not carried across.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.TargetedEffectComponent value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.TargetedEffectComponent))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.TargetedEffectComponent), value.GetType());
		}
	}

	/// <summary>
	/// A TargetedEffectComponent message containing any well-formed fields is read without error.
	/// Each field is skipped rather than matched against a known field number.
	/// </summary>
	private static global::BravoNor.Engine.Components.TargetedEffectComponent Read(global::BravoNor.Engine.Components.TargetedEffectComponent value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.TargetedEffectComponent targetedEffectComponent = new global::BravoNor.Engine.Components.TargetedEffectComponent();
				global::ProtoBuf.ProtoReader.NoteObject(targetedEffectComponent, source);
				value = targetedEffectComponent;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.TargetedEffectComponent targetedEffectComponent2 = new global::BravoNor.Engine.Components.TargetedEffectComponent();
			global::ProtoBuf.ProtoReader.NoteObject(targetedEffectComponent2, source);
			value = targetedEffectComponent2;
		}
		return value;
	}

	/// <summary>
	/// Only the runtime type is inspected. No member of TargetsCardAndLaneComponent is read, so its
	/// contents have no effect on what reaches dest.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.TargetsCardAndLaneComponent value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.TargetsCardAndLaneComponent))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.TargetsCardAndLaneComponent), value.GetType());
		}
	}

	/// <summary>
	/// The instance is created lazily on the first field rather than up front. Both paths call the
	/// parameterless constructor and NoteObject in the same order, so the result looks the same
	/// whether or not the message was empty.
	/// </summary>
	private static global::BravoNor.Engine.Components.TargetsCardAndLaneComponent Read(global::BravoNor.Engine.Components.TargetsCardAndLaneComponent value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.TargetsCardAndLaneComponent targetsCardAndLaneComponent = new global::BravoNor.Engine.Components.TargetsCardAndLaneComponent();
				global::ProtoBuf.ProtoReader.NoteObject(targetsCardAndLaneComponent, source);
				value = targetsCardAndLaneComponent;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.TargetsCardAndLaneComponent targetsCardAndLaneComponent2 = new global::BravoNor.Engine.Components.TargetsCardAndLaneComponent();
			global::ProtoBuf.ProtoReader.NoteObject(targetsCardAndLaneComponent2, source);
			value = targetsCardAndLaneComponent2;
		}
		return value;
	}

	/// <summary>
	/// A Zombies instance whose runtime type matches exactly passes straight through. An object of
	/// a type derived from Zombies stops at ThrowUnexpectedSubtype.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.Zombies value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.Zombies))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Zombies), value.GetType());
		}
	}

	/// <summary>
	/// Returns a Zombies that is never null. The method does not check value's runtime type, so a
	/// derived instance passed in is returned as is.
	/// </summary>
	private static global::BravoNor.Engine.Components.Zombies Read(global::BravoNor.Engine.Components.Zombies value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.Zombies zombies = new global::BravoNor.Engine.Components.Zombies();
				global::ProtoBuf.ProtoReader.NoteObject(zombies, source);
				value = zombies;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.Zombies zombies2 = new global::BravoNor.Engine.Components.Zombies();
			global::ProtoBuf.ProtoReader.NoteObject(zombies2, source);
			value = zombies2;
		}
		return value;
	}

	/// <summary>
	/// For a plain Superpower the check is false, and the method returns having made no call on
	/// dest.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.Superpower value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.Superpower))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Superpower), value.GetType());
		}
	}

	/// <summary>
	/// Each SkipField call in this loop is what advances the reader. The created Superpower
	/// receives no values from the stream.
	/// </summary>
	private static global::BravoNor.Engine.Components.Superpower Read(global::BravoNor.Engine.Components.Superpower value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.Superpower superpower = new global::BravoNor.Engine.Components.Superpower();
				global::ProtoBuf.ProtoReader.NoteObject(superpower, source);
				value = superpower;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.Superpower superpower2 = new global::BravoNor.Engine.Components.Superpower();
			global::ProtoBuf.ProtoReader.NoteObject(superpower2, source);
			value = superpower2;
		}
		return value;
	}

	/// <summary>
	/// Uses Type equality rather than an assignability test, so exactly one type, FreeSunCost, is
	/// accepted.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.FreeSunCost value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.FreeSunCost))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.FreeSunCost), value.GetType());
		}
	}

	/// <summary>
	/// Trace for fields 2 and 5 with value null. The first pass creates and registers a FreeSunCost
	/// and skips field 2. The second pass sees value set and only skips field 5. Header 0 ends the
	/// loop, the fallback is skipped, and the object from the first pass is returned.
	/// </summary>
	private static global::BravoNor.Engine.Components.FreeSunCost Read(global::BravoNor.Engine.Components.FreeSunCost value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.FreeSunCost freeSunCost = new global::BravoNor.Engine.Components.FreeSunCost();
				global::ProtoBuf.ProtoReader.NoteObject(freeSunCost, source);
				value = freeSunCost;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.FreeSunCost freeSunCost2 = new global::BravoNor.Engine.Components.FreeSunCost();
			global::ProtoBuf.ProtoReader.NoteObject(freeSunCost2, source);
			value = freeSunCost2;
		}
		return value;
	}

	/// <summary>
	/// Pairs with the TurnStartTrigger Read below: Write emits no fields and Read skips any it
	/// finds, so the two agree on an empty layout.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.TurnStartTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.TurnStartTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.TurnStartTrigger), value.GetType());
		}
	}

	/// <summary>
	/// NoteObject runs exactly once per call that creates a TurnStartTrigger, whichever of the two
	/// creation sites is taken. It does not run at all when an instance was passed in.
	/// </summary>
	private static global::BravoNor.Engine.Components.TurnStartTrigger Read(global::BravoNor.Engine.Components.TurnStartTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.TurnStartTrigger turnStartTrigger = new global::BravoNor.Engine.Components.TurnStartTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(turnStartTrigger, source);
				value = turnStartTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.TurnStartTrigger turnStartTrigger2 = new global::BravoNor.Engine.Components.TurnStartTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(turnStartTrigger2, source);
			value = turnStartTrigger2;
		}
		return value;
	}

	/// <summary>
	/// The check comes before anything else, so a mismatched subtype throws before dest is used at
	/// all.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor), value.GetType());
		}
	}

	/// <summary>
	/// The loop runs until ReadFieldHeader reports the end of the
	/// ReturnToHandFromPlayEffectDescriptor message. No field of that message is left unread for
	/// the caller.
	/// </summary>
	private static global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor Read(global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor returnToHandFromPlayEffectDescriptor = new global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor();
				global::ProtoBuf.ProtoReader.NoteObject(returnToHandFromPlayEffectDescriptor, source);
				value = returnToHandFromPlayEffectDescriptor;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor returnToHandFromPlayEffectDescriptor2 = new global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor();
			global::ProtoBuf.ProtoReader.NoteObject(returnToHandFromPlayEffectDescriptor2, source);
			value = returnToHandFromPlayEffectDescriptor2;
		}
		return value;
	}

	/// <summary>
	/// An Unplayable is accepted only at its exact type. Since nothing else is done, a matching
	/// instance and a freshly built one produce identical output.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.Unplayable value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.Unplayable))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Unplayable), value.GetType());
		}
	}

	/// <summary>
	/// Zero fields and many fields give the same outcome here: a default Unplayable, or the
	/// caller's untouched instance.
	/// </summary>
	private static global::BravoNor.Engine.Components.Unplayable Read(global::BravoNor.Engine.Components.Unplayable value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.Unplayable unplayable = new global::BravoNor.Engine.Components.Unplayable();
				global::ProtoBuf.ProtoReader.NoteObject(unplayable, source);
				value = unplayable;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.Unplayable unplayable2 = new global::BravoNor.Engine.Components.Unplayable();
			global::ProtoBuf.ProtoReader.NoteObject(unplayable2, source);
			value = unplayable2;
		}
		return value;
	}

	/// <summary>
	/// On the failing path GetType is evaluated again inside the throw call. Both calls return the
	/// same runtime type, and that type is what the exception reports.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.Mulligan value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.Mulligan))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.Mulligan), value.GetType());
		}
	}

	/// <summary>
	/// The local variable exists only to hand the new Mulligan to NoteObject before it becomes
	/// value. The order create, register, assign is repeated at both creation sites.
	/// </summary>
	private static global::BravoNor.Engine.Components.Mulligan Read(global::BravoNor.Engine.Components.Mulligan value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.Mulligan mulligan = new global::BravoNor.Engine.Components.Mulligan();
				global::ProtoBuf.ProtoReader.NoteObject(mulligan, source);
				value = mulligan;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.Mulligan mulligan2 = new global::BravoNor.Engine.Components.Mulligan();
			global::ProtoBuf.ProtoReader.NoteObject(mulligan2, source);
			value = mulligan2;
		}
		return value;
	}

	/// <summary>
	/// Writing an InitialDraw adds no field headers, so a reader sees the end of the message at its
	/// first ReadFieldHeader call. That is the empty-message path of the Read overload below.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.InitialDraw value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.InitialDraw))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.InitialDraw), value.GetType());
		}
	}

	/// <summary>
	/// On that empty-message path the loop exits at once, and the InitialDraw is created in the
	/// fallback block after it.
	/// </summary>
	private static global::BravoNor.Engine.Components.InitialDraw Read(global::BravoNor.Engine.Components.InitialDraw value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.InitialDraw initialDraw = new global::BravoNor.Engine.Components.InitialDraw();
				global::ProtoBuf.ProtoReader.NoteObject(initialDraw, source);
				value = initialDraw;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.InitialDraw initialDraw2 = new global::BravoNor.Engine.Components.InitialDraw();
			global::ProtoBuf.ProtoReader.NoteObject(initialDraw2, source);
			value = initialDraw2;
		}
		return value;
	}

	/// <summary>
	/// A DamageTrigger subclass throws here instead of being written as a plain DamageTrigger.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.DamageTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.DamageTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.DamageTrigger), value.GetType());
		}
	}

	/// <summary>
	/// Every DamageTrigger field number, valid or not, reaches the same SkipField call. No field is
	/// ever stored on the object.
	/// </summary>
	private static global::BravoNor.Engine.Components.DamageTrigger Read(global::BravoNor.Engine.Components.DamageTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.DamageTrigger damageTrigger = new global::BravoNor.Engine.Components.DamageTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(damageTrigger, source);
				value = damageTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.DamageTrigger damageTrigger2 = new global::BravoNor.Engine.Components.DamageTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(damageTrigger2, source);
			value = damageTrigger2;
		}
		return value;
	}

	/// <summary>
	/// Unlike the Read overload, this method has no handling for null and needs a real DeadlyDamage
	/// instance.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.DeadlyDamage value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.DeadlyDamage))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.DeadlyDamage), value.GetType());
		}
	}

	/// <summary>
	/// value may be null on entry; the method always returns a non-null DeadlyDamage.
	/// </summary>
	private static global::BravoNor.Engine.Components.DeadlyDamage Read(global::BravoNor.Engine.Components.DeadlyDamage value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.DeadlyDamage deadlyDamage = new global::BravoNor.Engine.Components.DeadlyDamage();
				global::ProtoBuf.ProtoReader.NoteObject(deadlyDamage, source);
				value = deadlyDamage;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.DeadlyDamage deadlyDamage2 = new global::BravoNor.Engine.Components.DeadlyDamage();
			global::ProtoBuf.ProtoReader.NoteObject(deadlyDamage2, source);
			value = deadlyDamage2;
		}
		return value;
	}

	/// <summary>
	/// Only the exact MarkedForDeath type is written, and it is written with no content.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.MarkedForDeath value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.MarkedForDeath))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.MarkedForDeath), value.GetType());
		}
	}

	/// <summary>
	/// If value was created on an earlier pass of the loop, later passes only skip. The null check
	/// stops a second MarkedForDeath from replacing the first.
	/// </summary>
	private static global::BravoNor.Engine.Components.MarkedForDeath Read(global::BravoNor.Engine.Components.MarkedForDeath value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.MarkedForDeath markedForDeath = new global::BravoNor.Engine.Components.MarkedForDeath();
				global::ProtoBuf.ProtoReader.NoteObject(markedForDeath, source);
				value = markedForDeath;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.MarkedForDeath markedForDeath2 = new global::BravoNor.Engine.Components.MarkedForDeath();
			global::ProtoBuf.ProtoReader.NoteObject(markedForDeath2, source);
			value = markedForDeath2;
		}
		return value;
	}

	/// <summary>
	/// Throws for any runtime type other than LaneCombatEndTrigger. Returning normally means the
	/// type matched and the empty message is complete.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.LaneCombatEndTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.LaneCombatEndTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.LaneCombatEndTrigger), value.GetType());
		}
	}

	/// <summary>
	/// Trace with value null and one field: pass one creates and registers a LaneCombatEndTrigger
	/// and skips the field. The next header is 0, and that same object is returned.
	/// </summary>
	private static global::BravoNor.Engine.Components.LaneCombatEndTrigger Read(global::BravoNor.Engine.Components.LaneCombatEndTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.LaneCombatEndTrigger laneCombatEndTrigger = new global::BravoNor.Engine.Components.LaneCombatEndTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(laneCombatEndTrigger, source);
				value = laneCombatEndTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.LaneCombatEndTrigger laneCombatEndTrigger2 = new global::BravoNor.Engine.Components.LaneCombatEndTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(laneCombatEndTrigger2, source);
			value = laneCombatEndTrigger2;
		}
		return value;
	}

	/// <summary>
	/// A matching DrawCardTrigger causes no write at all; only a different runtime type has an
	/// effect, the exception.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.DrawCardTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.DrawCardTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.DrawCardTrigger), value.GetType());
		}
	}

	/// <summary>
	/// Each iteration does at most one creation and always one skip, so the number of SkipField
	/// calls equals the number of DrawCardTrigger fields in the message.
	/// </summary>
	private static global::BravoNor.Engine.Components.DrawCardTrigger Read(global::BravoNor.Engine.Components.DrawCardTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.DrawCardTrigger drawCardTrigger = new global::BravoNor.Engine.Components.DrawCardTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(drawCardTrigger, source);
				value = drawCardTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.DrawCardTrigger drawCardTrigger2 = new global::BravoNor.Engine.Components.DrawCardTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(drawCardTrigger2, source);
			value = drawCardTrigger2;
		}
		return value;
	}

	/// <summary>
	/// A type derived from BuffTrigger is rejected rather than written with the empty layout.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.BuffTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.BuffTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.BuffTrigger), value.GetType());
		}
	}

	/// <summary>
	/// Builds the BuffTrigger with its parameterless constructor, so whatever defaults that
	/// constructor sets are what the reader ends up with.
	/// </summary>
	private static global::BravoNor.Engine.Components.BuffTrigger Read(global::BravoNor.Engine.Components.BuffTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.BuffTrigger buffTrigger = new global::BravoNor.Engine.Components.BuffTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(buffTrigger, source);
				value = buffTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.BuffTrigger buffTrigger2 = new global::BravoNor.Engine.Components.BuffTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(buffTrigger2, source);
			value = buffTrigger2;
		}
		return value;
	}

	/// <summary>
	/// Rejects CreateInFront subclasses; an exact match writes nothing.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.CreateInFront value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.CreateInFront))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.CreateInFront), value.GetType());
		}
	}

	/// <summary>
	/// Returns the caller's CreateInFront when given one; otherwise it returns the instance created
	/// and noted here.
	/// </summary>
	private static global::BravoNor.Engine.Components.CreateInFront Read(global::BravoNor.Engine.Components.CreateInFront value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.CreateInFront createInFront = new global::BravoNor.Engine.Components.CreateInFront();
				global::ProtoBuf.ProtoReader.NoteObject(createInFront, source);
				value = createInFront;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.CreateInFront createInFront2 = new global::BravoNor.Engine.Components.CreateInFront();
			global::ProtoBuf.ProtoReader.NoteObject(createInFront2, source);
			value = createInFront2;
		}
		return value;
	}

	/// <summary>
	/// The exact-type check is all that happens for a SlowedTrigger; no field output follows it.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.SlowedTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.SlowedTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.SlowedTrigger), value.GetType());
		}
	}

	/// <summary>
	/// Stream errors from ReadFieldHeader or SkipField, such as a truncated field, propagate out of
	/// this loop. In that case no SlowedTrigger is returned.
	/// </summary>
	private static global::BravoNor.Engine.Components.SlowedTrigger Read(global::BravoNor.Engine.Components.SlowedTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.SlowedTrigger slowedTrigger = new global::BravoNor.Engine.Components.SlowedTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(slowedTrigger, source);
				value = slowedTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.SlowedTrigger slowedTrigger2 = new global::BravoNor.Engine.Components.SlowedTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(slowedTrigger2, source);
			value = slowedTrigger2;
		}
		return value;
	}

	/// <summary>
	/// Writes no DestroyCardTrigger data; the only possible effect is the exception for a wrong
	/// runtime type.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.DestroyCardTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.DestroyCardTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.DestroyCardTrigger), value.GetType());
		}
	}

	/// <summary>
	/// A passed-in DestroyCardTrigger is neither noted with the reader nor modified. Only instances
	/// created here go through NoteObject.
	/// </summary>
	private static global::BravoNor.Engine.Components.DestroyCardTrigger Read(global::BravoNor.Engine.Components.DestroyCardTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.DestroyCardTrigger destroyCardTrigger = new global::BravoNor.Engine.Components.DestroyCardTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(destroyCardTrigger, source);
				value = destroyCardTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.DestroyCardTrigger destroyCardTrigger2 = new global::BravoNor.Engine.Components.DestroyCardTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(destroyCardTrigger2, source);
			value = destroyCardTrigger2;
		}
		return value;
	}

	/// <summary>
	/// Requires an exact ExtraAttackTrigger match; any other runtime type throws before the method
	/// returns.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.ExtraAttackTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.ExtraAttackTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.ExtraAttackTrigger), value.GetType());
		}
	}

	/// <summary>
	/// The result for an ExtraAttackTrigger message depends only on whether value was null, not on
	/// which fields the message held.
	/// </summary>
	private static global::BravoNor.Engine.Components.ExtraAttackTrigger Read(global::BravoNor.Engine.Components.ExtraAttackTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.ExtraAttackTrigger extraAttackTrigger = new global::BravoNor.Engine.Components.ExtraAttackTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(extraAttackTrigger, source);
				value = extraAttackTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.ExtraAttackTrigger extraAttackTrigger2 = new global::BravoNor.Engine.Components.ExtraAttackTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(extraAttackTrigger2, source);
			value = extraAttackTrigger2;
		}
		return value;
	}

	/// <summary>
	/// For a HealTrigger, the exception for a subtype is the method's only observable effect.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.HealTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.HealTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.HealTrigger), value.GetType());
		}
	}

	/// <summary>
	/// Both creation sites build a HealTrigger the same way, so a caller cannot tell an empty
	/// message from one whose fields were all skipped.
	/// </summary>
	private static global::BravoNor.Engine.Components.HealTrigger Read(global::BravoNor.Engine.Components.HealTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.HealTrigger healTrigger = new global::BravoNor.Engine.Components.HealTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(healTrigger, source);
				value = healTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.HealTrigger healTrigger2 = new global::BravoNor.Engine.Components.HealTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(healTrigger2, source);
			value = healTrigger2;
		}
		return value;
	}

	/// <summary>
	/// A LaneCombatStartTrigger is written as an empty message once the exact-type check passes.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.LaneCombatStartTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.LaneCombatStartTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.LaneCombatStartTrigger), value.GetType());
		}
	}

	/// <summary>
	/// Reads a LaneCombatStartTrigger by draining its fields. The two creation sites split the work
	/// between the first-field case and the empty-message case.
	/// </summary>
	private static global::BravoNor.Engine.Components.LaneCombatStartTrigger Read(global::BravoNor.Engine.Components.LaneCombatStartTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.LaneCombatStartTrigger laneCombatStartTrigger = new global::BravoNor.Engine.Components.LaneCombatStartTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(laneCombatStartTrigger, source);
				value = laneCombatStartTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.LaneCombatStartTrigger laneCombatStartTrigger2 = new global::BravoNor.Engine.Components.LaneCombatStartTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(laneCombatStartTrigger2, source);
			value = laneCombatStartTrigger2;
		}
		return value;
	}

	/// <summary>
	/// A CombatStartTrigger passes the exact-type check and sends nothing to dest.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.CombatStartTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.CombatStartTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.CombatStartTrigger), value.GetType());
		}
	}

	/// <summary>
	/// The loop exits on the zero header that marks the end of the CombatStartTrigger message. The
	/// fallback then covers the case where no field arrived.
	/// </summary>
	private static global::BravoNor.Engine.Components.CombatStartTrigger Read(global::BravoNor.Engine.Components.CombatStartTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.CombatStartTrigger combatStartTrigger = new global::BravoNor.Engine.Components.CombatStartTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(combatStartTrigger, source);
				value = combatStartTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.CombatStartTrigger combatStartTrigger2 = new global::BravoNor.Engine.Components.CombatStartTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(combatStartTrigger2, source);
			value = combatStartTrigger2;
		}
		return value;
	}

	/// <summary>
	/// A subclass of CombatEndTrigger throws through ThrowUnexpectedSubtype; the exact type writes
	/// nothing.
	/// </summary>
	private static void Write(global::BravoNor.Engine.Components.CombatEndTrigger value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::BravoNor.Engine.Components.CombatEndTrigger))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BravoNor.Engine.Components.CombatEndTrigger), value.GetType());
		}
	}

	/// <summary>
	/// Returns a non-null CombatEndTrigger whose state comes from its constructor or from the
	/// caller, never from the stream.
	/// </summary>
	private static global::BravoNor.Engine.Components.CombatEndTrigger Read(global::BravoNor.Engine.Components.CombatEndTrigger value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				global::BravoNor.Engine.Components.CombatEndTrigger combatEndTrigger = new global::BravoNor.Engine.Components.CombatEndTrigger();
				global::ProtoBuf.ProtoReader.NoteObject(combatEndTrigger, source);
				value = combatEndTrigger;
			}
			source.SkipField();
		}
		if (value == null)
		{
			global::BravoNor.Engine.Components.CombatEndTrigger combatEndTrigger2 = new global::BravoNor.Engine.Components.CombatEndTrigger();
			global::ProtoBuf.ProtoReader.NoteObject(combatEndTrigger2, source);
			value = combatEndTrigger2;
		}
		return value;
	}
}
