using System;
using System.Collections.Generic;
using System.Linq;

namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Notes which location an entity is a part of.
	/// For cards that move around (i.e. between lanes), this wouldn't be beneficial to denormalize, like this, but for lanes it makes things easier.
	/// </summary>
	public class LaneElement : Component, Poolable, DeepCopyable
	{
		/// <summary>
		/// The ids of the lanes this entity belongs to; the copy clones the list.
		/// </summary>
		public readonly List<int> LaneIds = new List<int>();

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			LaneIds.Clear();
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			LaneIds.Clear();
			LaneIds.AddRange(((LaneElement)source).LaneIds);
		}
		
		/// <summary>
		/// Returns true if any given id is one of this entity's lanes; an empty input returns
		/// false.
		/// </summary>
		public bool IsInAnyLocation(List<int> locationIds)
		{
			for (int i = 0; i < locationIds.Count; i++)
			{
				if (LaneIds.Contains(locationIds[i]))
				{
					return true;
				}
			}
			return false;
		}
	}
}
