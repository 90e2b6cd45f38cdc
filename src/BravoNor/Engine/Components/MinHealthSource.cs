/*
 * Lists the card entity ids that this source grants min health to; the readonly list is cleared
 * and refilled in place on reset and on copy.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{
	public class MinHealthSource : Component, Poolable, DeepCopyable
	{
		/// <summary>
		/// The CardEntityIds granted min health.
		/// </summary>
		public readonly List<int> TargetIds = new List<int>();

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			TargetIds.Clear();
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			TargetIds.Clear();
			TargetIds.AddRange(((MinHealthSource)source).TargetIds);
		}
	}
}
