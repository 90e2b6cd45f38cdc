/*
 * A component that holds a list of integer subtype ids, which is cleared on pooling.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{
	
	public class Subtypes : Component, Poolable,DeepCopyable
	{
		public readonly List<int> SubtypeList = new List<int>();

		public void HandleReturnToPool (InstanceManager instanceManager)
		{
			SubtypeList.Clear();
		}

		/// <summary>
		/// Appends the source ids to any ids already held instead of replacing them.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			List<int> otherSubtypeList = ((Subtypes)source).SubtypeList;
			SubtypeList.AddRange(otherSubtypeList);
		}
	}
}
