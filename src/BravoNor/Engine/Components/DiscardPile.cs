/*
 * Keeps the ids of the cards in a discard pile; the list is readonly, so reset and copy clear and
 * refill it in place.
 */
using System.Collections.Generic;
namespace BravoNor.Engine.Components
{
	public class DiscardPile : Component, Poolable, DeepCopyable
	{
		public readonly List<int> CardIds = new List<int>();

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			CardIds.Clear();
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			CardIds.Clear();
			CardIds.AddRange(((DiscardPile)source).CardIds);
		}
	}
}
