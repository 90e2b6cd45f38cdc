/*
 * A component that holds a list of string tags. HasTag uses List.Contains, which compares strings
 * by exact, case-sensitive equality.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{
	public class Tags : Component, Poolable,DeepCopyable
	{
		public readonly List<string> TagList = new List<string>();

		public bool HasTag(string tag)
		{
			return TagList.Contains(tag);
		}

		public void HandleReturnToPool (InstanceManager instanceManager)
		{
			TagList.Clear();
		}

		/// <summary>
		/// Appends the source tags to any tags already present, so duplicates can accumulate.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			List<string> otherTagList = ((Tags)source).TagList;
			TagList.AddRange(otherTagList);
		}
	}
}
