using System;
using System.Collections.Generic;
namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Holds live effect Entity objects, not ids, and returns each to the pool on reset.
	/// </summary>
	public class EffectEntitiesDescriptor : Component, Poolable, DeepCopyable
	{
		public readonly List<Entity> Entities = new List<Entity>();

		//Effect entities are ephemeral, don't need to cache IDs, they're hooked to triggers whereas most data is ephemeral
		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			foreach (Entity effectEntity in Entities)
			{
				instanceManager.Return(effectEntity);
			}
			// Cleared after returning so the returned entities are not returned a second time.
			Entities.Clear();
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			// Copying always throws, by design.
			throw new NotImplementedException("EffectEntitiesDescriptor should not exist in the EntityModel, and should never be deep-copied. It exists only in card .json definition files, and is removed on deserialization.");
		}
	}
}
