/*
 * Adds ability ids to a ShowTriggeredIcon from an optional "abilities" list, unboxing each element
 * as an int and appending it to NamedAbilities.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Serialization.Components
{
    public class ShowTriggeredIconDeserializer : Deserializer
    {
        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            // The list is read before objectToPopulate is cast, so when the key is absent or not a
            // List<object>, the target is never touched or even type-checked.
            var showTriggeredIcons = GetShowTriggeredIcons(properties);
            if (showTriggeredIcons != null)
            {
                var showTriggeredIcon = (ShowTriggeredIcon)objectToPopulate;
                foreach (var name in showTriggeredIcons)
                {
                    showTriggeredIcon.NamedAbilities.Add((int)name);
                }
            }
        }

        private IEnumerable<object> GetShowTriggeredIcons(IDictionary<string, object> properties)
        {
            object namedAbilities;
            properties.TryGetValue("abilities", out namedAbilities);
            return namedAbilities as List<object>;
        }
    }
}
