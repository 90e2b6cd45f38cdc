/*
 * Restores only a ModifiableInt's base value from the "BaseValue" key; the key is required and
 * must hold a boxed int, or the cast throws.
 */
using System.Collections.Generic;
using BravoNor.Core.Serialization;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Core.Serialization.Components.Data
{
    public class ModifiableIntDeserializer : Deserializer
    {
        public const string BASE_VALUE_KEY = "BaseValue";

        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            var baseValue = (int) properties[BASE_VALUE_KEY];
            ((ModifiableInt) objectToPopulate).BaseValue = baseValue;
        }
    }
}
