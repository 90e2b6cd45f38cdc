/*
 * Holds configuration values in a string-keyed dictionary of objects and reads them back as
 * string, bool, int, long or float. Writes go through Set, which can leave existing keys alone,
 * and then AddOrUpdateValue, which raises OnConfigValueChanged for a new key or a different stored
 * object. Typed reads fetch the raw object with GetAttribute and return it directly when it
 * already has the requested type. Otherwise they parse its ToString text, and fall back to the
 * caller's default when the key is missing, the value is null or parsing fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Carrot
{
    public class CarrotConfig : ICarrotConfig
    {
        private Dictionary<string, object> configMap;

        public CarrotConfig()
        {
            configMap = new Dictionary<string, object>();
        }

        public event ConfigValueUpdated OnConfigValueChanged;

        public void Set( string key, object value, bool overwriteExisting = true)
        {
            // With overwriteExisting false, a key that is already present keeps its value and no
            // change event fires.
            if( overwriteExisting == true || (configMap.ContainsKey(key) == false) )
            {
                AddOrUpdateValue(key, value);
            }
        }

        public void Set( IDictionary<string, object> configParams, bool overwriteExisting = true )
        {
            foreach( KeyValuePair<string, object> param in configParams )
            {
                // Pairs are applied one at a time in enumeration order, so each written key raises
                // its own change event.
                Set(param.Key, param.Value, overwriteExisting);
            }
        }

        public string Get(string key)
        {
            return Get(key, string.Empty);
        }

        public string Get(string key, string defaultValue)
        {
            object returnValue = GetAttribute(key, defaultValue);
            // A stored value of another type comes back as its text, e.g. a stored int 5 gives
            // "5".
            return returnValue.ToString();
        }

        public bool GetBool(string key)
        {
            return GetBool(key, false);
        }

        public bool GetBool(string key, bool defaultValue)
        {
            object attribute = GetAttribute(key, defaultValue);
            if (attribute is Boolean)
            {
                return (bool)attribute;
            }

            // A stored string "true" parses to true, while text that does not parse, such as
            // "yes", yields defaultValue.
            return ParseValue(attribute.ToString(), defaultValue, bool.TryParse);
        }

        public int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public int GetInt(string key, int defaultValue)
        {
            object attribute = GetAttribute(key, defaultValue);
            // Only a boxed int takes the direct path. A stored float 3.5f becomes "3.5", which
            // int.TryParse rejects, so defaultValue is returned.
            if (attribute is int)
            {
                return (int)attribute;
            }

            return ParseValue(attribute.ToString(), defaultValue, int.TryParse);
        }

        public long GetLong(string key)
        {
            return GetLong(key, 0);
        }

        public long GetLong(string key, long defaultValue)
        {
            object attribute = GetAttribute(key, defaultValue);
            if (attribute is long)
            {
                return (long)attribute;
            }

            return ParseValue(attribute.ToString(), defaultValue, long.TryParse);
        }

		public float GetFloat(string key)
		{
			return GetFloat(key, 0);
		}

		public float GetFloat(string key, float defaultValue)
		{
			object attribute = GetAttribute(key, defaultValue);
			if (attribute is float)
			{
				return (float)attribute;
			}
			
			return ParseValue(attribute.ToString(), defaultValue, float.TryParse);
		}

        protected void Clear()
        {
            configMap.Clear();
        }

        private T ParseValue<T>(string attribute, T defaultValue, ParseTypeDelegate<T> parseMethod)
        {
            T result = defaultValue;

            // TryParse writes result even when it fails, so the failure path returns defaultValue
            // explicitly rather than result.
            if (parseMethod(attribute, out result))
            {
                return result;
            }

            return defaultValue;
        }
		
		private void AddOrUpdateValue( string key, object value )
		{
			bool bNotify = true;
			
			if (configMap.ContainsKey(key) == false)
			{
				configMap.Add(key, value);
			}
			else
			{
				// This compares object references. Each boxed value type is a separate object, so
				// setting 5 twice raises the event again, while storing the same reference again
				// stays silent.
				bNotify = (configMap[key] != value);
				configMap[key] = value;
			}
			
			if( bNotify == true )
			{
				OnValueUpdated( key, value );
			}
		}

        private object GetAttribute(string key, object defaultValue)
        {
            if (configMap.ContainsKey(key))
            {
                object value = configMap[key];
                // A key stored with a null value is treated like a missing key.
                return (value != null) ? value : defaultValue;
            }

            return defaultValue;
        }

		private void OnValueUpdated( string key, object newValue )
		{
			// The event is null when nothing has subscribed.
			if( OnConfigValueChanged != null )
			{
				OnConfigValueChanged( key, newValue );
			}
		}
        private delegate bool ParseTypeDelegate<T>(string value, out T result);
    }
}
