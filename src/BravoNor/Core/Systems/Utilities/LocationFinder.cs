/*
 * Returns an entity's location ids: its LaneElement lane ids if present, otherwise its
 * OneTimeEffectZoneElement zone ids. With neither component, it returns one empty list shared by
 * every call. The lists are returned directly rather than copied into new ones.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
	public class LocationFinder
	{
		private readonly List<int> EmptyLocationList = new List<int>();

		public virtual IList<int> FindLocationIds (Entity entity)
		{
			LaneElement laneElement = entity.GetComponent<LaneElement>();
			if (laneElement != null)
			{
				return laneElement.LaneIds;
			}
			
			OneTimeEffectZoneElement oneTimeEffectZoneElement = entity.GetComponent<OneTimeEffectZoneElement>();
			if (oneTimeEffectZoneElement != null)
			{
				return oneTimeEffectZoneElement.OneTimeEffectZoneIds;
			}

			return EmptyLocationList;
		}
	}
}
