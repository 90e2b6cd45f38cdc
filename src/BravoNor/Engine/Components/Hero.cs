/*
 * Holds a hero's guid and asset id strings; reset sets both to null and copy duplicates the
 * references.
 */
using System;
namespace BravoNor.Engine.Components
{
	public class Hero : Component, Poolable, DeepCopyable
	{
		public string Guid;
		public string AssetId;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			Guid = null;
			AssetId = null;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			Guid = ((Hero)source).Guid;
			AssetId = ((Hero)source).AssetId;
		}
	}
}
