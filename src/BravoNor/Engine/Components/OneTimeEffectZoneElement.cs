/*
 * A component that stores a list of OneTimeEffectZone ids. Pooling clears the list, and a deep
 * copy clears it and then takes the source's ids, so the result is a replacement rather than an
 * append.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Engine.Components
{
	public class OneTimeEffectZoneElement : Component, Poolable, DeepCopyable
	{
		public readonly List<int> OneTimeEffectZoneIds = new List<int>();
		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			OneTimeEffectZoneIds.Clear();
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			OneTimeEffectZoneIds.Clear();
			OneTimeEffectZoneIds.AddRange(((OneTimeEffectZoneElement)source).OneTimeEffectZoneIds);
		}
	}
}
