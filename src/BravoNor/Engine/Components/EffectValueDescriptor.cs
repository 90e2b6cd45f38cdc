/*
 * Maps each copied EffectValue back to the EffectValue it was copied from; the map is keyed by the
 * copy, so one source can feed many copies.
 */
using System.Collections.Generic;
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Records the association between a copy effect EffectValue and the original EffectValue being copied
	/// </summary>
	public class EffectValueDescriptor : Component, Poolable, DeepCopyable
	{
		public readonly Dictionary<EffectValue, EffectValue> DestToSourceMap = new Dictionary<EffectValue, EffectValue>();

		public void MapValue(EffectValue source, EffectValue destination)
		{
			// Indexer assignment overwrites any earlier source for the same destination instead of
			// throwing on a duplicate key.
			DestToSourceMap[destination] = source;
		}

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			DestToSourceMap.Clear();
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			// Cleared first, so entries from an earlier use do not survive into the copy.
			DestToSourceMap.Clear();

			Dictionary<EffectValue, EffectValue> sourceMap = ((EffectValueDescriptor)source).DestToSourceMap;
			foreach (EffectValue key in sourceMap.Keys)
			{
				DestToSourceMap[key] = sourceMap[key];
			}
		}
	}
}
