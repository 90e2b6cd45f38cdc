/*
 * Writes a ModifiableInt as a dictionary holding only its BaseValue, under the same key string
 * that ModifiableIntDeserializer reads back.
 */
using System.Collections.Generic;
using BravoNor.Core.Serialization;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Core.Serialization.Components.Data
{
    public class ModifiableIntSerializer : Serializer
    {
        public const string BASE_VALUE_KEY = "BaseValue";
        
        public virtual Dictionary<string, object> Serialize(object obj)
        {
            var modifiableInt = (ModifiableInt) obj;
            return new Dictionary<string, object>
            {
                {BASE_VALUE_KEY, modifiableInt.BaseValue}
            };
        }
    }
}
