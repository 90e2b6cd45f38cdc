/*
 * Adds tag strings to a Tags component from an optional "tags" entry, which may be any non-generic
 * IList, not only a List<object>.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Serialization.Components
{
    public class TagsDeserializer : Deserializer
    {
        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            var tags = GetTags(properties);
            if (tags != null)
            {
                var tagsComponent = (Tags)objectToPopulate;
                // A non-string element throws InvalidCastException here. Tags are added as stored,
                // so they are lowercase only if TagsSerializer wrote them.
                foreach (string tag in tags)
                {
                    tagsComponent.TagList.Add(tag);
                }
            }
        }

        private IList GetTags(IDictionary<string, object> properties)
        {
            object tags;
            properties.TryGetValue("tags", out tags);
            return tags as IList;
        }
    }
}
