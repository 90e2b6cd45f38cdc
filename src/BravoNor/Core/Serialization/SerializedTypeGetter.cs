/*
 * Resolves a serialized "$type" string to a Type through a replaceable static Cache; the default
 * cache calls Type.GetType each time and stores nothing.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Core.Serialization
{
    public static class SerializedTypeGetter
    {
        public static Type GetTypeFromSerializedState(IDictionary<string, object> serializedObject)
        {
            // A missing "$type" key throws KeyNotFoundException and a non-string value throws
            // InvalidCastException, not SerializationException.
            return GetTypeFromTypeString((string)serializedObject["$type"]);
        }

        public static Type GetTypeFromTypeString(string typeString)
        {
            return Cache.GetAndAddTypeFromString(typeString);
        }

        public static TypeCache Cache = new NullTypeCache();

        private class NullTypeCache : TypeCache
        {
            public Type GetAndAddTypeFromString(string typeString)
            {
                var type = Type.GetType(typeString);
                // Type.GetType returns null for an unresolvable name, which is turned into
                // TypeNotFoundException carrying that name.
                if (type == null)
                {
                    throw new TypeNotFoundException(typeString);
                }
                return type;
            }
        }

        public interface TypeCache
        {
            Type GetAndAddTypeFromString(string typeString);
        }
    }
}
