/*
 * A component that stores a list of card ids. Pooling clears the list, and a deep copy replaces it
 * with the source's ids because it clears first.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Engine.Components
{
	public class OneTimeEffectZone : Component, Poolable, DeepCopyable
	{
		public readonly List<int> CardIds = new List<int>();

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			CardIds.Clear();
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			CardIds.Clear();
			CardIds.AddRange(((OneTimeEffectZone)source).CardIds);
		}
	}
}
