/*
 * Writes a ShowTriggeredIcon's ability ids under the "abilities" key as a fresh List<int>.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Serialization.Components
{
    public class ShowTriggeredIconSerializer : Serializer
    {
        public const string NAMED_ABILITIES_KEY = "abilities";

        public Dictionary<string, object> Serialize(object obj)
        {
            var showTriggeredIcon = (ShowTriggeredIcon) obj;
            return new Dictionary<string, object>
            {
                {NAMED_ABILITIES_KEY, SerializeShowTriggeredIcon(showTriggeredIcon)}
            };
        }

        /// <summary>
        /// Copies into a new list, so later changes to NamedAbilities don't alter the serialized
        /// data.
        /// </summary>
        private List<int> SerializeShowTriggeredIcon(ShowTriggeredIcon showTriggeredIcon)
        {
            var entityAbilityNames = new List<int>();
            entityAbilityNames.AddRange(showTriggeredIcon.NamedAbilities);
            return entityAbilityNames;
        }
    }
}
