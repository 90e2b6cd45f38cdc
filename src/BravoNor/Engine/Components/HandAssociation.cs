/*
 * Links an entity to a hand entity by id; the id reads INVALID_ID until it is set and again after
 * pool reset.
 */
namespace BravoNor.Engine.Components
{
	public class HandAssociation : Component, Poolable, DeepCopyable
	{
		public int HandEntityId = VirtualEntityIds.INVALID_ID;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			HandEntityId = VirtualEntityIds.INVALID_ID;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			HandEntityId = ((HandAssociation)source).HandEntityId;
		}
	}
}
