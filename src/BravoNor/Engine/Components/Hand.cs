/*
 * Tracks the card ids in a hand and the hand's card cap, with a check for whether there is room
 * left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace BravoNor.Engine.Components
{
	public class Hand : Component, Poolable, DeepCopyable
	{
		public readonly List<int> CardIds = new List<int>();
		public int MaxCards;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			CardIds.Clear();
			MaxCards = 0;
		}

		public bool ContainsLessThanMaximum()
		{
			// The comparison is strict: with MaxCards 7, six cards give true and seven give false,
			// and a cap of zero always gives false.
			return CardIds.Count < MaxCards;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			MaxCards = ((Hand)source).MaxCards;
			CardIds.Clear();
			CardIds.AddRange(((Hand)source).CardIds);
		}
	}
}
