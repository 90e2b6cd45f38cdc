/*
 * Converts an EntityAssociation to and from a dictionary that holds its entity ids as an array
 * under the "ids" key.
 */
using System.Collections.Generic;
using BravoNor.Core.Serialization;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Serialization.Components.Data
{
    public class EntityAssociationSerializer : Serializer, Deserializer
    {
        private const string IDS_KEY = "ids";

        public Dictionary<string, object> Serialize(object obj)
        {
            var association = (EntityAssociation) obj;
            return new Dictionary<string, object>{
                {IDS_KEY, association.EntityIds.ToArray()}
            };
        }

        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            var entityAssociation = (EntityAssociation)objectToPopulate;
            // Each element is cast to int as the loop reads it and is appended after any ids
            // already present, not replacing them.
            foreach (int id in (IEnumerable<object>)properties[IDS_KEY])
            {
                entityAssociation.EntityIds.Add(id);
            }
        }
    }
}
