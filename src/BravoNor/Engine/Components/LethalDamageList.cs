/*
 * A component that holds the ids of entities recorded as potential killers. StripLethality empties
 * the list on a given entity, and pooling clears it as well.
 */
using BravoNor.Engine;
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{
	public class LethalDamageList : Component, Poolable, DeepCopyable
	{
		public readonly List<int> PotentialKillers = new List<int>();

		/// <summary>
		/// Does nothing when the entity has no LethalDamageList.
		/// </summary>
		public static void StripLethality(Entity revivedEntity)
		{
			LethalDamageList lethalList = revivedEntity.GetComponent<LethalDamageList>();
			if (lethalList != null)
			{
				lethalList.Reset();
			}
		}

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			Reset();
		}

		public void Reset()
		{
			PotentialKillers.Clear();
		}

		/// <summary>
		/// Appends the source ids to any ids already held instead of replacing them.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			LethalDamageList sourceList = (LethalDamageList)source;
			PotentialKillers.AddRange(sourceList.PotentialKillers);
		}

	}
}
