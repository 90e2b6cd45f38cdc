using System;
using System.Collections.Generic;
using System.Linq;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Keeps the user's campaign resources fetched through the component. A resource maps property
    /// names to values; a resource that belongs to a campaign is named after it.
    /// </summary>
    public class HeroesSwrveClient : IHeroesSwrveClient
    {
        private IHeroesSwrveComponent Component;

        private Dictionary<string, Dictionary<string, string>> Resources = new Dictionary<string, Dictionary<string, string>>();

        public void Initialize(IHeroesSwrveComponent heroesSwrveComponent)
        {
            Component = heroesSwrveComponent;
        }

        /// <summary>
        /// Fails when no initialized component was handed in.
        /// </summary>
        public void GetUserResourcesDiffAsync(Action<bool> onCompletion)
        {
            if (Component == null || !Component.Initialized)
            {
                onCompletion(false);
                return;
            }

            Component.GetUserResourcesDiff(
                (newResources, oldResources, json) =>
                {
                    Resources = newResources ?? new Dictionary<string, Dictionary<string, string>>();
                    onCompletion(true);
                },
                exception => onCompletion(false));
        }

        /// <summary>
        /// The value the property has in any resource, empty when none has it.
        /// </summary>
        public string GetAssignedValueForAllCampaignResources(string resourceId)
        {
            foreach (Dictionary<string, string> properties in Resources.Values)
            {
                string value;
                if (properties.TryGetValue(resourceId, out value))
                {
                    return value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The "value" property of the named resource; the resource id itself (nothing replaced)
        /// when the user has no such resource.
        /// </summary>
        public string GetUsersResourceValue(string resourceId)
        {
            Dictionary<string, string> properties;
            string value;
            if (Resources.TryGetValue(resourceId, out properties) && properties.TryGetValue("value", out value))
            {
                return value;
            }
            return resourceId;
        }

        public IEnumerable<string> GetActiveCampaignIDs()
        {
            return Resources.Keys.ToList();
        }

        public void UserUpdate()
        {
            if (Component != null && Component.Initialized)
            {
                Component.EventUserUpdate(new Dictionary<string, string>());
            }
        }
    }
}
