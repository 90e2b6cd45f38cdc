/*
 * Wraps an object in a dictionary holding its assembly-qualified type name under "$type" and the
 * injected PropertySerializer's output under "$data"; a null object gives null.
 */
using System.Collections.Generic;

namespace BravoNor.Core.Serialization
{
    public class ReferenceTypeSerializer : Serializer
    {
        public const string TYPE_KEY = "$type";
        public const string DATA_KEY = "$data";

        [Inject]
        public Serializer PropertySerializer { private get; set; }

        public virtual Dictionary<string, object> Serialize(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            return new Dictionary<string, object>
            {
                {TYPE_KEY, obj.GetType().AssemblyQualifiedName},
                {DATA_KEY, PropertySerializer.Serialize(obj)}
            };
        }
    }
}
