/*
 * A component that carries a player's Guid string. The static helper reads it from an entity and
 * returns null when the entity has no Player component.
 */
using BravoNor.Engine;
namespace BravoNor.Engine.Components
{
	public class Player : Component, Poolable, DeepCopyable
	{
		public string Guid;

		public static string GetGuidFromEntity(Entity playerEntity)
		{
			Player playerComponent = playerEntity.GetComponent<Player>();
			if (playerComponent == null)
			{
				return null;
			}
			return playerComponent.Guid;
		}
		
		public void HandleReturnToPool (InstanceManager instanceManager)
		{
			Guid = null;
		}

		/// <summary>
		/// Strings are immutable, so copying the reference is a full copy.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instances)
		{
			Guid = ((Player)source).Guid;
		}
	}
}
