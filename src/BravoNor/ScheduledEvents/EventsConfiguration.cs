/*
 * Holds the scheduled events settings as plain serializable data: a grace period in seconds,
 * events keyed by id string, point sku lists per threshold for each group name, and boost sku
 * groups by name. ToString renders all of it as multi-line debug text and lists the point groups
 * threshold by threshold using each list's index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BravoNor.Engine.Utilities;

namespace BravoNor.ScheduledEvents
{
	[Serializable]
	public class EventsConfiguration
	{
		[UnityEngine.Header("Time in Seconds")]
		public int GracePeriod;
		public Dictionary<string, EventConfiguration> Events;
		/// <summary>
		/// The outer list is indexed by threshold position, and each inner list holds the sku ids
		/// offered at that threshold.
		/// </summary>
		public Dictionary<string, List<List<string>>> EventPointSkuGroups;
		public Dictionary<string, EventBoostSkuGroup> EventBoostSkuGroups;

		public EventsConfiguration ()
		{
		}
		
		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder ();

			sb.AppendFormat ("EventsConfiguration {{GracePeriod: {0}, Event Count: {1}}}", 
				GracePeriod, Events.Count);

			sb.Append ("\n Events:");
			foreach (KeyValuePair<string, EventConfiguration> pair in Events)
			{
				sb.AppendFormat("\n - {0}", pair);
			}

			sb.Append ("\n EventPointSkuGroups:");
			if (EventPointSkuGroups == null)
				sb.Append ("<NULL>");
			else
			{
				foreach (KeyValuePair<string, List<List<string>>> pair in EventPointSkuGroups)
				{
					sb.AppendFormat("\n - Skus for Group: {0}", pair.Key);
					List<List<string>> skuPerThreshold = pair.Value;
					for (int i = 0; i < skuPerThreshold.Count; i++)
					{
						sb.AppendFormat("\n - Threshold:{0}", i);
						foreach (string sku in skuPerThreshold[i])
						{
							sb.AppendFormat("\n  -  {0}", sku);
						}
					}
				}
			}
			sb.Append ("\n EventBoostSkuGroups:\n");
			sb.Append (DictionaryUtilities.ToDebugString<string, EventBoostSkuGroup>(EventBoostSkuGroups));

			return sb.ToString ();
		}
	}
}
