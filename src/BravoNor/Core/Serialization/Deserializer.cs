using System.Collections.Generic;

namespace BravoNor.Core.Serialization
{
    /// <summary>
    /// Fills an existing object from its JSON properties.
    /// </summary>
    public interface Deserializer
    {
        void Deserialize(object objectToPopulate, Dictionary<string, object> properties);
    }
}
