/*
 * Serializes entity queries into "$type"/"$data" dictionaries. Plain queries go straight to
 * ReferenceTypeSerializer, while a CompositeQuery is written here with its child queries as a
 * "queries" list. The code recurses, so composites nested at any depth are handled the same way.
 * The shape matches what ReferenceTypeDeserializer and CompositeQueryDeserializer read back.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Serialization.Queries
{
    public class EntityQuerySerializer : Serializer
    {
        public const string QUERIES_KEY = "queries";

        [Inject]
        public ReferenceTypeSerializer ReferenceTypeSerializer { private get; set; }
        
        public virtual Dictionary<string, object> Serialize(object obj)
        {
            // A null obj or one that is not a CompositeQuery takes the ReferenceTypeSerializer
            // path, and null comes back as null.
            var compositeQuery = obj as CompositeQuery;

            if (compositeQuery == null)
            {
                return ReferenceTypeSerializer.Serialize(obj);
            }
            
            return SerializeCompositeQueryProperties(compositeQuery);
        }

        /// <summary>
        /// Builds the same wrapper that ReferenceTypeSerializer produces, but fills "$data" from
        /// SerializeCompositeQuery instead of from its PropertySerializer.
        /// </summary>
        private Dictionary<string, object> SerializeCompositeQueryProperties(CompositeQuery compositeQuery)
        {
            return new Dictionary<string, object>()
            {
                {ReferenceTypeSerializer.TYPE_KEY, compositeQuery.GetType().AssemblyQualifiedName},
                {ReferenceTypeSerializer.DATA_KEY, SerializeCompositeQuery(compositeQuery)}
            };
        }

        private Dictionary<string, object> SerializeCompositeQuery(CompositeQuery compositeQuery)
        {
            return new Dictionary<string, object>()
            {
                {QUERIES_KEY, SerializeQueries(compositeQuery)}
            };
        }

        private List<object> SerializeQueries(CompositeQuery compositeQuery)
        {
            var serializedQueries = new List<object>();
            foreach (var query in compositeQuery.Queries)
            {
                var serializedQuery = SerializeQuery(query);
                serializedQueries.Add(serializedQuery);
            }
            return serializedQueries;
        }

        /// <summary>
        /// Children are checked for CompositeQuery, so nested composites recurse through this class
        /// instead of going to ReferenceTypeSerializer.
        /// </summary>
        private object SerializeQuery(EntityQuery query)
        {
            var compositeQuery = query as CompositeQuery;
            if (compositeQuery != null)
            {
                return SerializeCompositeQueryProperties(compositeQuery);
            }

            return ReferenceTypeSerializer.Serialize(query);
        }
    }
}
