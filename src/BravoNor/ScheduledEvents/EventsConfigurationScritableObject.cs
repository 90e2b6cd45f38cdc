/*
 * Holds scheduled events in a Unity ScriptableObject as editable lists and turns them into the
 * keyed dictionaries of its EventsConfiguration. OnBeforeSerialize rebuilds all three dictionaries
 * from the lists each time Unity serializes, and it reassigns any event id that collides with one
 * already added. ToJsonObject runs that rebuild, fills Events once more from the now distinct ids,
 * and returns the same Configuration instance. OnAfterDeserialize does nothing, so the
 * dictionaries match the lists only after a serialize pass.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.ScheduledEvents
{
    public class EventsConfigurationScritableObject : ScriptableObject,
        ISerializationCallbackReceiver,
        JsonEnabledAssetProcessor
    {
        public const string DATE_STRING_FORMAT = "yyyy-MM-dd HH:mm";

        public EventsConfiguration Configuration;
        public List<EventConfiguration> EventList;
        public List<EventPointSkuGroup> EventPointSkus;
        public List<EventBoostSkuGroup> EventBoostSkus;

        public object ToJsonObject()
        {
            OnBeforeSerialize();

            // Add throws on a duplicate key, so this second fill depends on OnBeforeSerialize
            // having just made every EventId distinct.
            Configuration.Events = new Dictionary<string, EventConfiguration>();
            foreach (EventConfiguration e in EventList)
            {
                Configuration.Events.Add(e.EventId.ToString(), e);
            }

            return Configuration;
        }

        // ISerializationCallbackReceiver
        public void OnBeforeSerialize()
        {
            Configuration.Events = new Dictionary<string, EventConfiguration>();
            foreach (EventConfiguration e in EventList)
            {
                // A colliding id is replaced with one above the highest id in the whole list, so
                // it also avoids entries not yet added. The change is written back onto the list
                // entry. Example: ids 3, 3, 5 become 3, 6, 5.
                while (Configuration.Events.ContainsKey(e.EventId.ToString()))
                {
                   e.EventId = GetNextAvailableEventId();
                }
                Configuration.Events.Add(e.EventId.ToString(), e);
            }

            Configuration.EventPointSkuGroups = new Dictionary<String, List<List<string>>>();            
            foreach (var skuGroup in EventPointSkus)
            {
                // A duplicate group name is only logged. The indexer assignment keeps the last
                // group with that name, and the boost groups below are handled the same way.
                if(Configuration.EventPointSkuGroups.ContainsKey(skuGroup.Name))
                {
                    UnityEngine.Debug.LogError(String.Format("More than one Event Points Sku Group with the name: {0}", skuGroup.Name));
                }
                Configuration.EventPointSkuGroups[skuGroup.Name] = BuildSerializedGroup(skuGroup.Thresholds);
            }

            Configuration.EventBoostSkuGroups = new Dictionary<String, EventBoostSkuGroup>();
            foreach (var skuGroup in EventBoostSkus)
            {
                if (Configuration.EventBoostSkuGroups.ContainsKey(skuGroup.Name))
                {
                    UnityEngine.Debug.LogError(String.Format("More than one Event Boosts Sku Group with the name: {0}", skuGroup.Name));
                }
                Configuration.EventBoostSkuGroups[skuGroup.Name] = skuGroup;
            }
        }

        /// <summary>
        /// Copies the thresholds' Skus lists in order into the list-of-lists shape. Each inner list
        /// is the threshold's own Skus list, not a copy.
        /// </summary>
        List<List<string>> BuildSerializedGroup(IEnumerable<EventPointThresholdSkus> thresholds)
        {
            List<List<string>> serializedGroup = new List<List<string>>();
            foreach(EventPointThresholdSkus threshold in thresholds)
            {
                serializedGroup.Add(threshold.Skus);
            }
            return serializedGroup;
        }
                
        // ISerializationCallbackReceiver
        public void OnAfterDeserialize()
        {        
        }

        /// <summary>
        /// Starts from -1 so that an empty EventList yields 0. Otherwise it returns one more than
        /// the largest EventId.
        /// </summary>
        public int GetNextAvailableEventId()
        {
            int highestEventId = -1;
            
            foreach (EventConfiguration e in EventList)
            {
                highestEventId = Math.Max(highestEventId, e.EventId);
            }
            
            return highestEventId + 1;
        }
    }
}
