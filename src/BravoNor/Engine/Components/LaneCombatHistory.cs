/*
 * Keeps a list of potential victim ids and a flag for whether a card was killed; Reset clears
 * both, and pool return calls it.
 */
using System.Collections.Generic;
namespace BravoNor.Engine.Components
{
	public class LaneCombatHistory : Component, Poolable, DeepCopyable
	{
		public readonly List<int> PotentialVictims = new List<int>();
		public bool KilledACard;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			// Sharing Reset makes clearing during play and clearing on pool return identical.
			Reset();
		}

		public void Reset()
		{
			KilledACard = false;
			PotentialVictims.Clear();
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			KilledACard = ((LaneCombatHistory)source).KilledACard;
			PotentialVictims.AddRange(((LaneCombatHistory)source).PotentialVictims);
		}
	}
}
