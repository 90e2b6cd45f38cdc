/*
 * Reads typed values from a JSON dictionary. A missing key or a null value returns default(T). Any
 * other value is cast directly, so a boxed long read as int throws InvalidCastException.
 */
using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    public struct JsonValueProvider
    {
        private readonly IDictionary<string, object> JsonData;
        
		public JsonValueProvider(IDictionary<string, object> jsonData)
		{
			JsonData = jsonData;
		}

        public T GetValue<T>(string key)
        {
            T defaultValue = default(T);
            object value;
			JsonData.TryGetValue(key, out value);
            return value != null ? (T)value : defaultValue;
        }
    }
}
