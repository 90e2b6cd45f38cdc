using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace BravoNor.AutomationServer
{
    /// <summary>
    /// Turns response objects into the dictionaries the JSON serializer writes, and the
    /// dictionaries read from a request back into request objects. Public fields and properties
    /// are taken by name; enums travel as their names.
    /// </summary>
    public static class AutomationObjectParser
    {
        public static IDictionary<string, object> ToJsonDictionary(object source)
        {
            var result = new Dictionary<string, object>();
            Type type = source.GetType();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                result[field.Name] = ToJsonValue(field.GetValue(source));
            }
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    result[property.Name] = ToJsonValue(property.GetValue(source, null));
                }
            }
            return result;
        }

        private static object ToJsonValue(object value)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value is decimal)
            {
                return value;
            }
            if (value is Enum)
            {
                return value.ToString();
            }
            if (value is IDictionary dictionary)
            {
                var result = new Dictionary<string, object>();
                foreach (DictionaryEntry entry in dictionary)
                {
                    result[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = ToJsonValue(entry.Value);
                }
                return result;
            }
            if (value is IEnumerable list)
            {
                var result = new List<object>();
                foreach (object item in list)
                {
                    result.Add(ToJsonValue(item));
                }
                return result;
            }
            return ToJsonDictionary(value);
        }

        /// <summary>
        /// Sets each writable property of a new T whose name is a key of the dictionary. A value
        /// that does not convert to the property's type throws.
        /// </summary>
        public static T FromJsonDictionary<T>(IDictionary<string, object> source) where T : new()
        {
            var result = new T();
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                object value;
                if (property.CanWrite && source.TryGetValue(property.Name, out value) && value != null)
                {
                    property.SetValue(result, FromJsonValue(value, property.PropertyType), null);
                }
            }
            return result;
        }

        private static object FromJsonValue(object value, Type type)
        {
            if (type.IsEnum)
            {
                return value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
