/*
 * Copies parsed JSON, held as dictionaries and lists, onto an existing object one member at a
 * time. Deserialize matches each key to a public field or, failing that, a readable property, and
 * passes the member's current value and the JSON value to ConvertValue. ConvertValue goes through
 * the injected Deserializer for nested objects and calls itself for list items. Because conversion
 * starts from the current value, nested objects and lists already present are filled in place
 * rather than replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace BravoNor.Core.Serialization
{
    /// <summary>
    /// Fills an object's public fields and writable properties from the keys of the same name. A
    /// value holding "$type" is built through the ReferenceTypeDeserializer; any other object is
    /// filled in place (readonly members included) through the injected Deserializer; a list adds
    /// its items to the member's list; enums are read from their name or number.
    /// </summary>
    public class PropertyDeserializer : Deserializer
    {
        [Inject]
        public Deserializer Deserializer { private get; set; }

        [Inject]
        public ReferenceTypeDeserializer ReferenceTypeDeserializer { private get; set; }

        private const BindingFlags PublicInstance = BindingFlags.Public | BindingFlags.Instance;

        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            var type = objectToPopulate.GetType();
            foreach (var property in properties)
            {
                var field = type.GetField(property.Key, PublicInstance);
                if (field != null)
                {
                    // Converting from the current value lets a readonly field's object or list be
                    // filled in place, even though the result is not stored back.
                    var value = ConvertValue(field.FieldType, field.GetValue(objectToPopulate), property.Value);
                    if (!field.IsInitOnly)
                    {
                        field.SetValue(objectToPopulate, value);
                    }
                    continue;
                }
                var member = type.GetProperty(property.Key, PublicInstance);
                if (member == null || !member.CanRead)
                {
                    // A key with no matching member, or matching only a write-only property, stops
                    // the whole fill with an exception instead of being skipped.
                    throw new SerializationException("No member " + property.Key + " on " + type);
                }
                var converted = ConvertValue(member.PropertyType, member.GetValue(objectToPopulate, null), property.Value);
                if (member.CanWrite)
                {
                    member.SetValue(objectToPopulate, converted, null);
                }
            }
        }

        private object ConvertValue(Type targetType, object current, object serialized)
        {
            if (serialized == null)
            {
                return null;
            }
            var map = serialized as Dictionary<string, object>;
            if (map != null)
            {
                if (map.ContainsKey(ReferenceTypeSerializer.TYPE_KEY))
                {
                    return ReferenceTypeDeserializer.Deserialize(map);
                }
                // A member that already holds an object keeps it; only a null member gets a new
                // instance from the parameterless constructor.
                var target = current ?? Activator.CreateInstance(targetType);
                Deserializer.Deserialize(target, map);
                return target;
            }
            var list = serialized as List<object>;
            if (list != null)
            {
                var elementType = GetElementType(targetType);
                // Items are appended, not replaced: a list holding [a] that is given [b, c] ends
                // as [a, b, c].
                var target = (IList)(current ?? Activator.CreateInstance(targetType));
                foreach (var item in list)
                {
                    target.Add(ConvertValue(elementType, null, item));
                }
                return target;
            }
            var valueType = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (valueType.IsEnum)
            {
                var name = serialized as string;
                // A string is read as a member name, and anything else as the underlying number.
                return name != null ? Enum.Parse(valueType, name) : Enum.ToObject(valueType, serialized);
            }
            if (valueType == typeof(object) || valueType.IsInstanceOfType(serialized))
            {
                return serialized;
            }
            // For example, a long 3 becomes an int 3 for an int member.
            return Convert.ChangeType(serialized, valueType, CultureInfo.InvariantCulture);
        }

        private static Type GetElementType(Type listType)
        {
            if (listType.IsArray)
            {
                throw new SerializationException("Arrays are not filled in place: " + listType);
            }
            // The element type comes from an IList<T> interface; a non-generic list gets object,
            // which leaves scalar items as they were parsed.
            foreach (var face in listType.GetInterfaces())
            {
                if (face.IsGenericType && face.GetGenericTypeDefinition() == typeof(IList<>))
                {
                    return face.GetGenericArguments()[0];
                }
            }
            return typeof(object);
        }
    }
}
