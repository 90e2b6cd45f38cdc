/*
 * Writes the persona id list as one JSON object whose single array property holds each id in list
 * order.
 */
using System.Collections.Generic;
using FastJsonSerializer;
using Newtonsoft.Json;

namespace BravoNor.Social
{
    /// <summary>
    /// Request body asking for the ranks of the listed personas.
    /// </summary>
    public class FriendRankDataDto : IFastJsonSerializable
    {
        public List<string> PersonaIds;

        public void Serialize(JsonWriter writer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("PersonaIds");
            writer.WriteStartArray();
            // PersonaIds must be set before serializing; an empty list writes an empty array.
            foreach (var personaId in PersonaIds)
            {
                writer.WriteValue(personaId);
            }
            writer.WriteEndArray();
            writer.WriteEndObject();
        }
    }
}
