using System.Collections.Generic;

namespace BravoNor.Core.Serialization
{
    /// <summary>
    /// Turns an object into its JSON-ready properties.
    /// </summary>
    public interface Serializer
    {
        Dictionary<string, object> Serialize(object obj);
    }
}
