/*
 * Dictionary helpers that return an existing value or else create and store one, either with new()
 * or from an InstanceManager pool. A further helper adds a key or replaces its value.
 */
using System.Collections.Generic;

namespace BravoNor.Utilities
{
    public static class DictionaryExtensions
    {
        public static V GetOrCreateAndAddValue<K, V>(this Dictionary<K, V> dictionary, K key) where V : class, new()
        {
            V ret;

            dictionary.TryGetValue(key, out ret);

            // A key stored with a null value also reaches this branch, where Add throws
            // ArgumentException because the key already exists.
            if(ret == null)
            {
                ret = new V();
                dictionary.Add(key, ret);
            }

            return ret;
        }

        public static V GetOrCreateAndAddValue<K, V>(this Dictionary<K, V> dictionary, K key, Engine.InstanceManager instances) where V : class, Engine.Poolable, new()
        {
            V ret;

            dictionary.TryGetValue(key, out ret);

            if(ret == null)
            {
                ret = instances.Acquire<V>(true);
                dictionary.Add(key, ret);
            }

            return ret;
        }

        public static void AddOrSet<K, V>(this Dictionary<K, V> dictionary, K key, V value)
        {
            if(dictionary.ContainsKey(key))
            {
                dictionary[key] = value;
            }
            else
            {
                dictionary.Add(key, value);
            }
        }
    }
}
