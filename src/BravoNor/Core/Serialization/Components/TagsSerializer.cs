/*
 * Writes a Tags component as a list of its tags under the "tags" key.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Serialization.Components
{
    public class TagsSerializer : Serializer
    {
        public const string TAGS_KEY = "tags";

        public Dictionary<string, object> Serialize(object obj)
        {
            return new Dictionary<string, object>
            {
                {TAGS_KEY, SerializeTags((Tags)obj)}
            };
        }

        private List<string> SerializeTags(Tags tags)
        {
            var serializedTags = new List<string>();
            foreach (string tag in tags.TagList)
            {
                // Tags are lowercased on write using the current culture, so "Flying" comes back
                // through TagsDeserializer as "flying".
                serializedTags.Add(tag.ToLower());
            }
            return serializedTags;
        }
    }
}
