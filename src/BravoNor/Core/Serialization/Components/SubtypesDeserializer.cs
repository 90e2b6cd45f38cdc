/*
 * Adds subtype ids to a Subtypes component from an optional "subtypes" list, unboxing each element
 * as an int and appending it to SubtypeList.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Serialization.Components
{
    public class SubtypesDeserializer : Deserializer
    {
        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            var subtypes = GetSubtypes(properties);
            // A missing key, or a value that isn't exactly List<object>, is treated as no
            // subtypes, and the target is left untouched.
            if (subtypes != null)
            {
                var showSubtypesComp = (Subtypes)objectToPopulate;
                foreach (var subtype in subtypes)
                {
                    showSubtypesComp.SubtypeList.Add((int)subtype);
                }
            }
        }

        private IEnumerable<object> GetSubtypes(IDictionary<string, object> properties)
        {
            object subtypes;
            properties.TryGetValue("subtypes", out subtypes);
            return subtypes as List<object>;
        }
    }
}
