/*
 * Fills a CompositeQuery from a required "queries" list, turning each entry into a new object
 * through ReferenceTypeDeserializer and adding it as an EntityQuery in list order.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Serialization.Queries
{
    public class CompositeQueryDeserializer : Deserializer
    {
        [Inject]
        public ReferenceTypeDeserializer ReferenceTypeDeserializer { private get; set; }

        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            var deserializedQueries = (CompositeQuery) objectToPopulate;

            var serializedQueries = GetSerializedQueries(properties);
            
            foreach (var serializedQueryState in serializedQueries)
            {
                // Each entry carries its own "$type", so nested queries are created by type and
                // filled by the Deserializer that ReferenceTypeDeserializer is wired with. An
                // object that isn't an EntityQuery throws on the cast.
                var componentObject = ReferenceTypeDeserializer.Deserialize(serializedQueryState);
                deserializedQueries.AddQuery((EntityQuery) componentObject);
            }
        }

        private IEnumerable<object> GetSerializedQueries(IDictionary<string, object> properties)
        {
            return SerializedListGetter.GetSerializedList(properties, "queries");
        }
    }
}
