/*
 * Writes a Subtypes component's SubtypeList as a copied List<int> under the "subtypes" key, the
 * same key SubtypesDeserializer reads.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Serialization.Components
{
    public class SubtypesSerializer : Serializer
    {
        public const string SUBTYPES_KEY = "subtypes";
        
        public Dictionary<string, object> Serialize(object obj)
        {
            return new Dictionary<string, object>
            {
                { SUBTYPES_KEY, SerializeSubtypes((Subtypes)obj)}
            };
        }

        /// <summary>
        /// The copy keeps the serialized list independent of the component's own collection.
        /// </summary>
        private List<int> SerializeSubtypes(Subtypes subtypes)
        {
            var serializedSubtypes = new List<int>();
            serializedSubtypes.AddRange(subtypes.SubtypeList);
            return serializedSubtypes;
        }
    }
}
