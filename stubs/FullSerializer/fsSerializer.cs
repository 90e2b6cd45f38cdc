// Stands in for FullSerializer's fsSerializer: turns objects into fsData and back. A type marked
// with [fsObject(Converter=...)], a registered direct converter or a converter that accepts the
// type does the work; otherwise primitives, enums (by name), lists, dictionaries and the public
// fields and properties of objects are handled here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace FullSerializer
{
    public class fsSerializer
    {
        private readonly List<fsConverter> _converters = new List<fsConverter>();
        private readonly Dictionary<Type, fsDirectConverter> _directConverters = new Dictionary<Type, fsDirectConverter>();

        public void AddConverter(fsBaseConverter converter)
        {
            converter.Serializer = this;
            var direct = converter as fsDirectConverter;
            if (direct != null)
            {
                _directConverters[direct.ModelType] = direct;
                return;
            }
            var general = converter as fsConverter;
            if (general == null)
            {
                throw new InvalidOperationException("Unable to add converter " + converter + "; use fsConverter or fsDirectConverter");
            }
            _converters.Insert(0, general);
        }

        public fsResult TrySerialize(Type storageType, object instance, out fsData data)
        {
            if (instance == null)
            {
                data = new fsData();
                return fsResult.Success;
            }
            // The runtime type picks the converter and storageType goes unused, so no "$type"
            // entry is ever written. FullSerializer writes the actual type as "$type" when it
            // differs from storageType and uses it when reading back, which TryDeserialize here
            // never does.
            Type type = instance.GetType();
            fsBaseConverter converter = GetConverter(type);
            if (converter != null)
            {
                return converter.TrySerialize(instance, out data, type);
            }
            return SerializeDefault(type, instance, out data);
        }

        public fsResult TryDeserialize<T>(fsData data, ref T instance)
        {
            object storage = instance;
            var result = TryDeserialize(data, typeof(T), ref storage);
            if (result.Succeeded || storage != null)
            {
                instance = (T)storage;
            }
            return result;
        }

        public fsResult TryDeserialize(fsData data, Type storageType, ref object result)
        {
            if (data == null || data.IsNull)
            {
                result = null;
                return fsResult.Success;
            }
            fsBaseConverter converter = GetConverter(storageType);
            if (converter != null)
            {
                if (result == null)
                {
                    result = converter.CreateInstance(data, storageType);
                }
                return converter.TryDeserialize(data, ref result, storageType);
            }
            return DeserializeDefault(data, storageType, ref result);
        }

        private fsBaseConverter GetConverter(Type type)
        {
            fsDirectConverter direct;
            if (_directConverters.TryGetValue(type, out direct))
            {
                return direct;
            }
            var attribute = type.GetCustomAttribute<fsObjectAttribute>();
            if (attribute != null && attribute.Converter != null)
            {
                var converter = (fsBaseConverter)Activator.CreateInstance(attribute.Converter);
                converter.Serializer = this;
                if (converter is fsDirectConverter)
                {
                    _directConverters[type] = (fsDirectConverter)converter;
                }
                return converter;
            }
            foreach (var converter in _converters)
            {
                if (converter.CanProcess(type))
                {
                    return converter;
                }
            }
            return null;
        }

        private fsResult SerializeDefault(Type type, object instance, out fsData data)
        {
            if (instance is bool) { data = new fsData((bool)instance); return fsResult.Success; }
            if (instance is string) { data = new fsData((string)instance); return fsResult.Success; }
            if (instance is char) { data = new fsData(instance.ToString()); return fsResult.Success; }
            if (type.IsEnum) { data = new fsData(instance.ToString()); return fsResult.Success; }
            if (instance is float || instance is double || instance is decimal)
            {
                data = new fsData(Convert.ToDouble(instance, CultureInfo.InvariantCulture));
                return fsResult.Success;
            }
            if (type.IsPrimitive)
            {
                data = new fsData(Convert.ToInt64(instance, CultureInfo.InvariantCulture));
                return fsResult.Success;
            }
            if (instance is DateTime)
            {
                data = new fsData(((DateTime)instance).ToString("o", CultureInfo.InvariantCulture));
                return fsResult.Success;
            }
            var result = fsResult.Success;
            var dictionary = instance as IDictionary;
            if (dictionary != null)
            {
                var serialized = new Dictionary<string, fsData>();
                foreach (DictionaryEntry entry in dictionary)
                {
                    fsData value;
                    result += TrySerialize(typeof(object), entry.Value, out value);
                    serialized[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = value;
                }
                data = new fsData(serialized);
                return result;
            }
            var enumerable = instance as IEnumerable;
            if (enumerable != null)
            {
                var list = new List<fsData>();
                foreach (var item in enumerable)
                {
                    fsData value;
                    result += TrySerialize(typeof(object), item, out value);
                    list.Add(value);
                }
                data = new fsData(list);
                return result;
            }
            // Public members are copied with no reference tracking. An object reached twice is
            // written twice, and a cycle recurses until the stack overflows. FullSerializer writes
            // "$id" and "$ref" entries for objects it meets more than once.
            var members = new Dictionary<string, fsData>();
            foreach (var member in GetMembers(type))
            {
                fsData value;
                result += TrySerialize(MemberType(member), GetValue(member, instance), out value);
                members[member.Name] = value;
            }
            data = new fsData(members);
            return result;
        }

        private fsResult DeserializeDefault(fsData data, Type type, ref object result)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                type = underlying;
            }
            try
            {
                if (type == typeof(object))
                {
                    result = PlainValue(data);
                    return fsResult.Success;
                }
                if (type.IsEnum)
                {
                    result = data.IsString ? Enum.Parse(type, data.AsString) : Enum.ToObject(type, data.AsInt64);
                    return fsResult.Success;
                }
                if (type == typeof(string)) { result = data.IsString ? data.AsString : Convert.ToString(PlainValue(data), CultureInfo.InvariantCulture); return fsResult.Success; }
                if (type == typeof(bool)) { result = data.AsBool; return fsResult.Success; }
                if (type == typeof(char)) { result = data.AsString[0]; return fsResult.Success; }
                if (type == typeof(DateTime))
                {
                    result = DateTime.Parse(data.AsString, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                    return fsResult.Success;
                }
                if (type.IsPrimitive || type == typeof(decimal))
                {
                    object number = data.IsDouble ? (object)data.AsDouble : data.AsInt64;
                    result = Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
                    return fsResult.Success;
                }
            }
            catch (Exception e)
            {
                return fsResult.Fail("Unable to read " + type + ": " + e.Message);
            }

            if (typeof(IDictionary).IsAssignableFrom(type))
            {
                return DeserializeDictionary(data, type, ref result);
            }
            // Only arrays and IList types are read back from a JSON list here. A HashSet<T> is
            // written as a list above, but reading it fails with "Expected an object".
            // FullSerializer reads any IEnumerable type that has an Add method.
            if (type.IsArray || typeof(IList).IsAssignableFrom(type))
            {
                return DeserializeList(data, type, ref result);
            }
            if (!data.IsDictionary)
            {
                return fsResult.Fail("Expected an object for " + type + " but got " + data.RawValue);
            }
            if (result == null)
            {
                result = Activator.CreateInstance(type, true);
            }
            var outcome = fsResult.Success;
            foreach (var member in GetMembers(type))
            {
                fsData memberData;
                if (!data.AsDictionary.TryGetValue(member.Name, out memberData))
                {
                    continue;
                }
                object value = GetValue(member, result);
                outcome += TryDeserialize(memberData, MemberType(member), ref value);
                SetValue(member, result, value);
            }
            return outcome;
        }

        private fsResult DeserializeDictionary(fsData data, Type type, ref object result)
        {
            if (!data.IsDictionary)
            {
                return fsResult.Fail("Expected an object for " + type);
            }
            Type keyType = typeof(string), valueType = typeof(object);
            if (type.IsGenericType)
            {
                var arguments = type.GetGenericArguments();
                keyType = arguments[0];
                valueType = arguments[1];
            }
            var dictionary = (IDictionary)(result ?? Activator.CreateInstance(type));
            dictionary.Clear();
            var outcome = fsResult.Success;
            foreach (var pair in data.AsDictionary)
            {
                object key = keyType.IsEnum ? Enum.Parse(keyType, pair.Key) : Convert.ChangeType(pair.Key, keyType, CultureInfo.InvariantCulture);
                object value = null;
                outcome += TryDeserialize(pair.Value, valueType, ref value);
                dictionary[key] = value;
            }
            result = dictionary;
            return outcome;
        }

        private fsResult DeserializeList(fsData data, Type type, ref object result)
        {
            if (!data.IsList)
            {
                return fsResult.Fail("Expected a list for " + type);
            }
            Type itemType = type.IsArray ? type.GetElementType() : (type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object));
            var items = new List<object>();
            var outcome = fsResult.Success;
            foreach (var itemData in data.AsList)
            {
                object item = null;
                outcome += TryDeserialize(itemData, itemType, ref item);
                items.Add(item);
            }
            if (type.IsArray)
            {
                var array = Array.CreateInstance(itemType, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                result = array;
                return outcome;
            }
            var list = (IList)(result ?? Activator.CreateInstance(type));
            list.Clear();
            foreach (var item in items) list.Add(item);
            result = list;
            return outcome;
        }

        private static object PlainValue(fsData data)
        {
            if (data.IsDictionary)
            {
                var dictionary = new Dictionary<string, object>();
                foreach (var pair in data.AsDictionary) dictionary[pair.Key] = PlainValue(pair.Value);
                return dictionary;
            }
            if (data.IsList)
            {
                var list = new List<object>();
                foreach (var item in data.AsList) list.Add(PlainValue(item));
                return list;
            }
            return data.RawValue;
        }

        private static IEnumerable<MemberInfo> GetMembers(Type type)
        {
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only [fsIgnore] drops a public field here. FullSerializer also skips
                // [NonSerialized] fields and serializes non-public fields marked [SerializeField]
                // or [fsProperty].
                if (!field.IsDefined(typeof(fsIgnoreAttribute)))
                {
                    yield return field;
                }
            }
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
                    && property.GetSetMethod() != null && !property.IsDefined(typeof(fsIgnoreAttribute)))
                {
                    yield return property;
                }
            }
        }

        private static Type MemberType(MemberInfo member)
        {
            var field = member as FieldInfo;
            return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
        }

        private static object GetValue(MemberInfo member, object target)
        {
            var field = member as FieldInfo;
            return field != null ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
        }

        private static void SetValue(MemberInfo member, object target, object value)
        {
            var field = member as FieldInfo;
            if (field != null) field.SetValue(target, value);
            else ((PropertyInfo)member).SetValue(target, value);
        }
    }
}

namespace FullSerializer.Internal
{
    public static class fsPortableReflection
    {
        public static Type Resolve(Type type)
        {
            return type;
        }
    }
}
