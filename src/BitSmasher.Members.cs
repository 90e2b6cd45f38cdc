/*
 * Maps objects to protobuf fields by reflection: WriteObject and ReadObject handle a whole
 * message, and WriteField and ReadField handle one member. Member numbers come from GetMembers,
 * cached per type. Writer and reader agree only while a type's state fields keep their order. A
 * nested type with a key in knownTypes goes to Dispatcher's Serialize or Deserialize by that key,
 * and can come back here through the generic Write and Read. Collections are written as one field
 * per element and rebuilt one element per occurrence, so readers pass the current value in to be
 * extended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// Reads and writes the model's types that have no field-by-field method of their own. Their
/// members go out in declaration order (base class first) as fields 1, 2, ..., a collection as
/// one field repeated per element (null elements are left out); a value whose
/// runtime type differs from the declared one is wrapped in field 1000 + its key, so it reads
/// back as the same type. Known types nested inside go through the model's own methods.
/// </summary>
public sealed partial class BitSmasher : TypeModel
{
    /// <summary>
    /// Numbers from 1000 up carry a runtime subtype with its known-type key added, so key 12 goes
    /// out as field 1012. Plain members count up from 1.
    /// </summary>
    private const int SUBTYPE_FIELD_BASE = 1000;

    /// <summary>
    /// One shared instance is kept because Serialize and Deserialize by key are instance methods of
    /// the model, while everything else here is static.
    /// </summary>
    private static readonly BitSmasher Dispatcher = new BitSmasher();
    /// <summary>
    /// Caches GetMembers results per runtime type. It is read and written only under a lock on
    /// itself, and entries are only added.
    /// </summary>
    private static readonly Dictionary<Type, List<FieldInfo>> MembersByType = new Dictionary<Type, List<FieldInfo>>();
    /// <summary>
    /// The inverse of knownTypes, built on first use by TypeOf; it stays null until then.
    /// </summary>
    private static Dictionary<int, Type> typesByKey;

    /// <summary>
    /// The static type T is the declared type, so a runtime subtype of T with a key is written
    /// inside its subtype wrapper field.
    /// </summary>
    private static void Write<T>(T value, ProtoWriter dest)
    {
        WriteObject(typeof(T), value, dest);
    }

    /// <summary>
    /// For a value-type T, ReadObject fills the boxed copy passed in, and that same box is what
    /// gets unboxed here.
    /// </summary>
    private static T Read<T>(T value, ProtoReader source)
    {
        return (T)ReadObject(typeof(T), value, source);
    }

    /// <summary>
    /// -1 marks a type with no key, and callers test for a negative result.
    /// </summary>
    private static int KeyOf(Type type)
    {
        int key;
        return knownTypes.TryGetValue(type, out key) ? key : -1;
    }

    private static Type TypeOf(int key)
    {
        if (typesByKey == null)
        {
            // Built by swapping each key and value of knownTypes, filled in a local and only then
            // stored in the field.
            var byKey = new Dictionary<int, Type>();
            foreach (var pair in knownTypes) byKey[pair.Value] = pair.Key;
            typesByKey = byKey;
        }
        Type type;
        return typesByKey.TryGetValue(key, out type) ? type : null;
    }

    private static void WriteObject(Type declared, object value, ProtoWriter dest)
    {
        // A null value writes no bytes, so on reading the object keeps its default.
        if (value == null)
        {
            return;
        }
        Type runtimeType = value.GetType();
        // Only reference types are checked, since a struct cannot have a subtype.
        if (runtimeType != declared && !declared.IsValueType)
        {
            // A subtype with no key could not be told apart on reading, so it goes to
            // ThrowUnexpectedSubtype.
            int key = KeyOf(runtimeType);
            if (key < 0)
            {
                ThrowUnexpectedSubtype(declared, runtimeType);
            }
            // The wrapper holds the subtype's whole message, written by the model's serializer for
            // that key.
            ProtoWriter.WriteFieldHeader(SUBTYPE_FIELD_BASE + key, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(null, dest);
            Dispatcher.Serialize(key, value, dest);
            ProtoWriter.EndSubItem(token, dest);
            return;
        }
        // KeyValuePair exposes its parts through the Key and Value properties, read here by
        // reflection into fields 1 and 2, the layout ReadKeyValuePair expects.
        if (IsKeyValuePair(runtimeType))
        {
            Type[] arguments = runtimeType.GetGenericArguments();
            WriteField(1, arguments[0], runtimeType.GetProperty("Key").GetValue(value), dest);
            WriteField(2, arguments[1], runtimeType.GetProperty("Value").GetValue(value), dest);
            return;
        }
        // Numbers follow GetMembers order for the runtime type. With base field A and own fields B
        // and C, they go out as 1, 2 and 3. Adding a state field before A in the base shifts A, B
        // and C to 2, 3 and 4, so data written earlier would read into the wrong members.
        List<FieldInfo> members = GetMembers(runtimeType);
        for (int i = 0; i < members.Count; i++)
        {
            WriteField(i + 1, members[i].FieldType, members[i].GetValue(value), dest);
        }
    }

    private static object ReadObject(Type declared, object value, ProtoReader source)
    {
        // Checked on the declared type before any field is read, because a pair is rebuilt whole
        // from its two fields and the value passed in is ignored.
        if (IsKeyValuePair(declared))
        {
            return ReadKeyValuePair(declared, source);
        }
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            if (field >= SUBTYPE_FIELD_BASE)
            {
                Type subtype = TypeOf(field - SUBTYPE_FIELD_BASE);
                // An unknown subtype key is skipped whole, leaving the value as it was.
                if (subtype == null)
                {
                    source.SkipField();
                    continue;
                }
                SubItemToken token = ProtoReader.StartSubItem(source);
                // An existing value of the right subtype is read into. Anything else, including a
                // base instance built from earlier plain fields, is dropped and the subtype reader
                // starts from null. WriteObject writes the wrapper as the object's only field, so
                // its own output loses nothing.
                value = Dispatcher.Deserialize(field - SUBTYPE_FIELD_BASE, subtype.IsInstanceOfType(value) ? value : null, source);
                ProtoReader.EndSubItem(token, source);
                continue;
            }
            // The object is created only on the first plain field, so a message that begins with a
            // subtype wrapper never builds an unneeded declared instance.
            if (value == null)
            {
                value = Create(declared);
            }
            // Numbers are matched against the value's runtime type, so fields after a subtype
            // wrapper use the subtype's own numbering.
            List<FieldInfo> members = GetMembers(value.GetType());
            // A number above the member count, such as field 5 for a type with 4 members, is
            // skipped instead of failing.
            if (field > members.Count)
            {
                source.SkipField();
                continue;
            }
            FieldInfo member = members[field - 1];
            // The member's current value goes in, so a repeated field extends the same collection
            // or merges into the same nested object instead of replacing it.
            member.SetValue(value, ReadField(member.FieldType, member.GetValue(value), source));
        }
        // An empty message still yields an instance, except for abstract and interface types,
        // which stay null.
        if (value == null && !declared.IsAbstract && !declared.IsInterface)
        {
            value = Create(declared);
        }
        return value;
    }

    private static bool IsKeyValuePair(Type type)
    {
        return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValuePair<,>);
    }

    /// <summary>
    /// A pair is a message of its key (field 1) and value (field 2), as protobuf writes map entries.
    /// </summary>
    private static object ReadKeyValuePair(Type type, ProtoReader source)
    {
        Type[] arguments = type.GetGenericArguments();
        object key = null, value = null;
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            // A repeated field 1 or 2 gets its earlier result passed back in, so a collection part
            // grows instead of restarting.
            if (field == 1) key = ReadField(arguments[0], key, source);
            else if (field == 2) value = ReadField(arguments[1], value, source);
            else source.SkipField();
        }
        // Missing parts fall back to their type's default, so a KeyValuePair<int, string> message
        // with only field 2 comes back with key 0.
        return Activator.CreateInstance(type, key ?? Default(arguments[0]), value ?? Default(arguments[1]));
    }

    private static object Default(Type type)
    {
        // Value types get their zeroed instance and reference types get null, as default(T) would.
        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }

    private static object Create(Type type)
    {
        // A parameterless constructor of any visibility runs when there is one.
        if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
        {
            return Activator.CreateInstance(type, true);
        }
        // Otherwise the object is made without running any constructor or field initializer, so
        // every field starts at zero or null until it is read.
        return RuntimeHelpers.GetUninitializedObject(type);
    }

    /// <summary>
    /// Public fields and the fields behind public auto-properties, base class first. Injected
    /// properties and pool plumbing are not state and stay out.
    /// </summary>
    private static List<FieldInfo> GetMembers(Type type)
    {
        List<FieldInfo> members;
        lock (MembersByType)
        {
            if (MembersByType.TryGetValue(type, out members))
            {
                return members;
            }
        }
        members = new List<FieldInfo>();
        var chain = new Stack<Type>();
        // Pushing each class while walking up from the type makes the stack yield the topmost
        // class first, giving base-first order. ValueType ends the walk for structs.
        for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Push(t);
        foreach (Type t in chain)
        {
            // DeclaredOnly takes each class's own fields once, so inherited fields are not counted
            // again at the subclass.
            var declared = new List<FieldInfo>(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            // Sorting by metadata token makes the order independent of the order reflection
            // happens to return fields in.
            declared.Sort((a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
            foreach (FieldInfo field in declared)
            {
                if (IsState(t, field))
                {
                    members.Add(field);
                }
            }
        }
        // The list is built outside the lock, so two threads may both build it for one type. The
        // later store then replaces an equal list.
        lock (MembersByType)
        {
            MembersByType[type] = members;
        }
        return members;
    }

    private static bool IsState(Type owner, FieldInfo field)
    {
        Type type = field.FieldType;
        // Delegates, the InstanceManager and types from namespaces starting with "strange" are
        // never written, whatever their visibility.
        if (typeof(Delegate).IsAssignableFrom(type) || type == typeof(BravoNor.Engine.InstanceManager)
            || (type.Namespace != null && type.Namespace.StartsWith("strange", StringComparison.Ordinal)))
        {
            return false;
        }
        // Public fields always count, readonly ones included, and ReadObject sets those through
        // reflection as well.
        if (field.IsPublic)
        {
            return true;
        }
        // Any other non-public field counts only if it is the compiler-made backing field of an
        // auto-property, named like <Health>k__BackingField.
        if (!field.Name.EndsWith(">k__BackingField", StringComparison.Ordinal))
        {
            return false;
        }
        // The property name is the text between '<' and '>'. For <Health>k__BackingField,
        // IndexOf('>') is 7, so Substring(1, 6) gives Health.
        PropertyInfo property = owner.GetProperty(field.Name.Substring(1, field.Name.IndexOf('>') - 1),
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
        // The property must be a public instance property declared on this same class and have a
        // getter, so a non-public auto-property's field is left out.
        return property != null && property.GetGetMethod() != null && property.GetCustomAttribute<Inject>() == null;
    }

    private static void WriteField(int field, Type type, object value, ProtoWriter dest)
    {
        // Nothing is written for null. Null collection elements come through here too and are
        // dropped the same way.
        if (value == null)
        {
            return;
        }
        // int? and int share one encoding, and ReadField unwraps Nullable the same way.
        type = Nullable.GetUnderlyingType(type) ?? type;
        // Enums and integer primitives, char included, go out as a 64-bit varint.
        if (type.IsEnum || (type.IsPrimitive && type != typeof(bool) && type != typeof(float) && type != typeof(double)))
        {
            ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest);
            // ulong is reinterpreted rather than converted, so values above long.MaxValue survive:
            // ulong.MaxValue goes out as -1, and ReadField turns -1 back into ulong.MaxValue.
            ProtoWriter.WriteInt64(type == typeof(ulong) ? unchecked((long)(ulong)value) : Convert.ToInt64(value, CultureInfo.InvariantCulture), dest);
        }
        else if (type == typeof(bool))
        {
            ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest);
            ProtoWriter.WriteBoolean((bool)value, dest);
        }
        else if (type == typeof(float) || type == typeof(double))
        {
            // float is widened to double and sent as fixed 64 bits. Widening is exact, and
            // ReadField narrows the value back to float.
            ProtoWriter.WriteFieldHeader(field, WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(Convert.ToDouble(value, CultureInfo.InvariantCulture), dest);
        }
        else if (type == typeof(DateTime))
        {
            ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest);
            // ToBinary keeps the DateTimeKind along with the ticks, and DateTime.FromBinary
            // restores both.
            ProtoWriter.WriteInt64(((DateTime)value).ToBinary(), dest);
        }
        else if (type == typeof(string) || type == typeof(decimal))
        {
            ProtoWriter.WriteFieldHeader(field, WireType.String, dest);
            // decimal travels as invariant-culture text, so 1.50m goes out as 1.50 and keeps its
            // scale through decimal.Parse.
            ProtoWriter.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture), dest);
        }
        else if (type == typeof(byte[]))
        {
            ProtoWriter.WriteFieldHeader(field, WireType.String, dest);
            ProtoWriter.WriteBytes((byte[])value, dest);
        }
        else if (typeof(Type).IsAssignableFrom(type))
        {
            ProtoWriter.WriteFieldHeader(field, WireType.String, dest);
            ProtoWriter.WriteType((Type)value, dest);
        }
        else if (value is IDictionary)
        {
            // Each entry is its own occurrence of the field: a sub-message with the key in 1 and
            // the value in 2. Three entries write the field three times, and an empty dictionary
            // writes nothing.
            Type[] arguments = DictionaryArguments(type);
            foreach (DictionaryEntry entry in (IDictionary)value)
            {
                ProtoWriter.WriteFieldHeader(field, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(null, dest);
                WriteField(1, arguments[0], entry.Key, dest);
                WriteField(2, arguments[1], entry.Value, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        else if (value is IEnumerable && KeyOf(type) < 0)
        {
            // Strings and byte arrays are enumerable as well, which is why they are handled above.
            // A collection type that has its own key skips this branch and is written whole by the
            // model.
            Type elementType = ElementType(type);
            foreach (object item in (IEnumerable)value)
            {
                // Every element reuses the collection's field number, and the reader adds one
                // element per occurrence.
                WriteField(field, elementType, item, dest);
            }
        }
        else
        {
            ProtoWriter.WriteFieldHeader(field, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(null, dest);
            // A nested known type is written by the model under its key. Any other class goes
            // through WriteObject with the declared type, which may add a subtype wrapper inside
            // this sub-message.
            int key = KeyOf(type);
            if (key >= 0)
            {
                Dispatcher.Serialize(key, value, dest);
            }
            else
            {
                WriteObject(type, value, dest);
            }
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reads one occurrence of a field. A collection gets one more element or entry each time, as
    /// protobuf repeats a field once per element.
    /// </summary>
    private static object ReadField(Type type, object current, ProtoReader source)
    {
        type = Nullable.GetUnderlyingType(type) ?? type;
        if (type.IsEnum)
        {
            // Read as 64 bits to match the writer's WriteInt64, then converted to the enum type.
            return Enum.ToObject(type, source.ReadInt64());
        }
        if (type == typeof(bool))
        {
            return source.ReadBoolean();
        }
        // Checked before the general primitive case because Convert.ChangeType would throw on the
        // negative longs the writer uses for ulong values above long.MaxValue.
        if (type == typeof(ulong))
        {
            return unchecked((ulong)source.ReadInt64());
        }
        if (type == typeof(float) || type == typeof(double))
        {
            return Convert.ChangeType(source.ReadDouble(), type, CultureInfo.InvariantCulture);
        }
        if (type.IsPrimitive)
        {
            // The conversion is range-checked: a value too large for the member's type, such as
            // 300 for a byte, throws OverflowException.
            return Convert.ChangeType(source.ReadInt64(), type, CultureInfo.InvariantCulture);
        }
        if (type == typeof(DateTime))
        {
            return DateTime.FromBinary(source.ReadInt64());
        }
        if (type == typeof(string))
        {
            return source.ReadString();
        }
        if (type == typeof(decimal))
        {
            return decimal.Parse(source.ReadString(), CultureInfo.InvariantCulture);
        }
        if (type == typeof(byte[]))
        {
            // Each occurrence yields a new array, so a repeated byte[] field keeps only the last
            // one.
            return ProtoReader.AppendBytes(null, source);
        }
        if (typeof(Type).IsAssignableFrom(type))
        {
            return source.ReadType();
        }
        if (typeof(IDictionary).IsAssignableFrom(type))
        {
            // The existing dictionary is reused and one entry is added per occurrence. A key read
            // twice keeps the later value, because the indexer overwrites.
            var dictionary = (IDictionary)(current ?? Create(type));
            Type[] arguments = DictionaryArguments(type);
            SubItemToken token = ProtoReader.StartSubItem(source);
            object entry = ReadKeyValuePair(typeof(KeyValuePair<,>).MakeGenericType(arguments), source);
            ProtoReader.EndSubItem(token, source);
            dictionary[entry.GetType().GetProperty("Key").GetValue(entry)] = entry.GetType().GetProperty("Value").GetValue(entry);
            return dictionary;
        }
        if (typeof(IEnumerable).IsAssignableFrom(type) && KeyOf(type) < 0)
        {
            // Each element is read fresh, with no current value, then appended; AddItem creates
            // the collection on the first element.
            return AddItem(type, current, ReadField(ElementType(type), null, source));
        }
        SubItemToken nested = ProtoReader.StartSubItem(source);
        int knownKey = KeyOf(type);
        // A nested object is read into the current instance when there is one, so values already
        // set are merged rather than replaced.
        object result = knownKey >= 0 ? Dispatcher.Deserialize(knownKey, current, source) : ReadObject(type, current, source);
        ProtoReader.EndSubItem(nested, source);
        return result;
    }

    private static object AddItem(Type type, object collection, object item)
    {
        if (type.IsArray)
        {
            // An array cannot grow, so each element allocates a copy one longer: reading the third
            // element turns a length-2 array into a new length-3 one.
            var array = (Array)collection;
            int length = array == null ? 0 : array.Length;
            var grown = Array.CreateInstance(type.GetElementType(), length + 1);
            if (array != null) Array.Copy(array, grown, length);
            grown.SetValue(item, length);
            return grown;
        }
        if (collection == null)
        {
            collection = Create(type);
        }
        var list = collection as IList;
        if (list != null)
        {
            list.Add(item);
            return list;
        }
        // Other collections are reached by method name, as with HashSet<T>.Add, Queue<T>.Enqueue
        // or Stack<T>.Push.
        MethodInfo add = type.GetMethod("Add") ?? type.GetMethod("Enqueue") ?? type.GetMethod("Push");
        add.Invoke(collection, new[] { item });
        return collection;
    }

    private static Type[] DictionaryArguments(Type type)
    {
        // InterfacesOf includes the type itself when it is an interface, since GetInterfaces on
        // IDictionary<K,V> does not list IDictionary<K,V>.
        foreach (Type candidate in InterfacesOf(type))
        {
            if (candidate.IsGenericType && candidate.GetGenericTypeDefinition() == typeof(IDictionary<,>))
            {
                return candidate.GetGenericArguments();
            }
        }
        // Non-generic dictionaries such as Hashtable fall back to object keys and values.
        return new[] { typeof(object), typeof(object) };
    }

    private static Type ElementType(Type type)
    {
        if (type.IsArray)
        {
            return type.GetElementType();
        }
        foreach (Type candidate in InterfacesOf(type))
        {
            if (candidate.IsGenericType && candidate.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            {
                return candidate.GetGenericArguments()[0];
            }
        }
        // Non-generic collections fall back to object elements.
        return typeof(object);
    }

    private static IEnumerable<Type> InterfacesOf(Type type)
    {
        if (type.IsInterface) yield return type;
        foreach (Type candidate in type.GetInterfaces()) yield return candidate;
    }

    // Readers for the keys whose Deserialize case passes value through uncast (the value types).
    private static object _349(object value, ProtoReader source)
    {
        // With no existing value the read starts from default(T), here the enum's zero value, and
        // the result comes back boxed.
        return Read(value == null ? default(global::BravoNor.Engine.EffectTag) : (global::BravoNor.Engine.EffectTag)value, source);
    }

    private static object _400(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Dtos.DeckResponseDto) : (global::BravoNor.Engine.Dtos.DeckResponseDto)value, source);
    }

    private static object _407(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Queries.InAdjacentLaneQuery.Direction) : (global::BravoNor.Engine.Queries.InAdjacentLaneQuery.Direction)value, source);
    }

    private static object _408(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Queries.StatComparisonOperator) : (global::BravoNor.Engine.Queries.StatComparisonOperator)value, source);
    }

    private static object _409(object value, ProtoReader source)
    {
        // For a KeyValuePair key the starting value is discarded, since ReadObject rebuilds the
        // pair whole through ReadKeyValuePair.
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<int>>) : (System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<int>>)value, source);
    }

    private static object _410(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.RarityValue) : (global::BravoNor.Engine.Components.RarityValue)value, source);
    }

    private static object _411(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.LaneType) : (global::BravoNor.Engine.Components.LaneType)value, source);
    }

    private static object _412(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<int, bool>) : (System.Collections.Generic.KeyValuePair<int, bool>)value, source);
    }

    private static object _413(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.Effects.EffectValue, global::BravoNor.Engine.Effects.EffectValue>) : (System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.Effects.EffectValue, global::BravoNor.Engine.Effects.EffectValue>)value, source);
    }

    private static object _414(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.Effects.EffectValue, int>) : (System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.Effects.EffectValue, int>)value, source);
    }

    private static object _415(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.FactionType) : (global::BravoNor.Engine.FactionType)value, source);
    }

    private static object _416(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Effects.EffectDuration) : (global::BravoNor.Engine.Effects.EffectDuration)value, source);
    }

    private static object _417(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.Data.ActivationTime) : (global::BravoNor.Engine.Components.Data.ActivationTime)value, source);
    }

    private static object _418(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Effects.DeckPosition) : (global::BravoNor.Engine.Effects.DeckPosition)value, source);
    }

    private static object _419(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.CardStat) : (global::BravoNor.Engine.Components.CardStat)value, source);
    }

    private static object _420(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.GrantableAbilityType) : (global::BravoNor.Engine.Components.GrantableAbilityType)value, source);
    }

    private static object _421(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.TargetSelectionType) : (global::BravoNor.Engine.Components.TargetSelectionType)value, source);
    }

    private static object _422(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.TargetScopeType) : (global::BravoNor.Engine.Components.TargetScopeType)value, source);
    }

    private static object _423(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.TargetScopeSortValue) : (global::BravoNor.Engine.Components.TargetScopeSortValue)value, source);
    }

    private static object _424(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.TargetScopeSortMethod) : (global::BravoNor.Engine.Components.TargetScopeSortMethod)value, source);
    }

    private static object _425(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.AdditionalTargetType) : (global::BravoNor.Engine.Components.AdditionalTargetType)value, source);
    }

    private static object _426(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Components.QueryEntityConditionEvaluationType) : (global::BravoNor.Engine.Components.QueryEntityConditionEvaluationType)value, source);
    }

    private static object _427(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Effects.EffectValue) : (global::BravoNor.Engine.Effects.EffectValue)value, source);
    }

    private static object _428(object value, ProtoReader source)
    {
        // For a struct, the boxed default is the object whose fields ReadObject sets, and that
        // same box is returned.
        return Read(value == null ? default(global::BravoNor.Engine.Components.Data.ModifiableCounterEntry) : (global::BravoNor.Engine.Components.Data.ModifiableCounterEntry)value, source);
    }

    private static object _429(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.EffectTagType) : (global::BravoNor.Engine.EffectTagType)value, source);
    }

    private static object _430(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<int, global::BravoNor.Engine.Data.NodeWinLossRecord>) : (System.Collections.Generic.KeyValuePair<int, global::BravoNor.Engine.Data.NodeWinLossRecord>)value, source);
    }

    private static object _431(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<int, global::BravoNor.Engine.Data.ProgressionNodeRecord>) : (System.Collections.Generic.KeyValuePair<int, global::BravoNor.Engine.Data.ProgressionNodeRecord>)value, source);
    }

    private static object _432(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, string>) : (System.Collections.Generic.KeyValuePair<string, string>)value, source);
    }

    private static object _433(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Data.InventoryType) : (global::BravoNor.Engine.Data.InventoryType)value, source);
    }

    private static object _434(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<int, int>) : (System.Collections.Generic.KeyValuePair<int, int>)value, source);
    }

    private static object _435(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, int>) : (System.Collections.Generic.KeyValuePair<string, int>)value, source);
    }

    private static object _436(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.Data.EventProgress>) : (System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.Data.EventProgress>)value, source);
    }

    private static object _437(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<int>>) : (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<int>>)value, source);
    }

    private static object _438(object value, ProtoReader source)
    {
        // The dictionary under field 2 gains one entry per occurrence, because ReadKeyValuePair
        // passes the dictionary read so far back into ReadField.
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<string, long>>) : (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<string, long>>)value, source);
    }

    private static object _439(object value, ProtoReader source)
    {
        // The DateTime part arrives as the varint written from DateTime.ToBinary.
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, System.DateTime>) : (System.Collections.Generic.KeyValuePair<string, System.DateTime>)value, source);
    }

    private static object _440(object value, ProtoReader source)
    {
        // The inner pair is its own nested message under field 2, with its key in field 1 and its
        // value in field 2.
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.FactionType, System.Collections.Generic.KeyValuePair<string, string>>) : (System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.FactionType, System.Collections.Generic.KeyValuePair<string, string>>)value, source);
    }

    private static object _441(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.PvpMode) : (global::BravoNor.Engine.PvpMode)value, source);
    }

    private static object _442(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.FactionType, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>>) : (System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.FactionType, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>>)value, source);
    }

    private static object _443(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Data.PlayerDataLevel) : (global::BravoNor.Engine.Data.PlayerDataLevel)value, source);
    }

    private static object _444(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<global::BravoNor.Engine.Data.CustomDeckList>>) : (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<global::BravoNor.Engine.Data.CustomDeckList>>)value, source);
    }

    private static object _445(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Data.QuestType) : (global::BravoNor.Engine.Data.QuestType)value, source);
    }

    private static object _446(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Data.QuestProgression.ProgressionState) : (global::BravoNor.Engine.Data.QuestProgression.ProgressionState)value, source);
    }

    private static object _447(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.Data.ProductSummary>) : (System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.Data.ProductSummary>)value, source);
    }

    private static object _448(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.FriendInformation>) : (System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.FriendInformation>)value, source);
    }

    private static object _449(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<int, global::BravoNor.Engine.Data.NewCardData>>) : (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<int, global::BravoNor.Engine.Data.NewCardData>>)value, source);
    }

    private static object _450(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Dtos.PlayType) : (global::BravoNor.Engine.Dtos.PlayType)value, source);
    }

    private static object _451(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<int, int>>) : (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<int, int>>)value, source);
    }

    private static object _452(object value, ProtoReader source)
    {
        return Read(value == null ? default(global::BravoNor.Engine.Effects.TargetingPhase) : (global::BravoNor.Engine.Effects.TargetingPhase)value, source);
    }

    private static object _453(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.TriggerData, System.Collections.Generic.List<global::BravoNor.Engine.Effect>>) : (System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.TriggerData, System.Collections.Generic.List<global::BravoNor.Engine.Effect>>)value, source);
    }

    private static object _454(object value, ProtoReader source)
    {
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<string, long>) : (System.Collections.Generic.KeyValuePair<string, long>)value, source);
    }

    private static object _455(object value, ProtoReader source)
    {
        // As in the readers above, a null value here means no instance exists yet, not a stored
        // null.
        return Read(value == null ? default(System.Collections.Generic.KeyValuePair<int, global::BravoNor.Engine.Data.NewCardData>) : (System.Collections.Generic.KeyValuePair<int, global::BravoNor.Engine.Data.NewCardData>)value, source);
    }
}
