/*
 * Links an entity to its discard pile entity by id, with a static helper that reads that id from
 * an entity.
 */
namespace BravoNor.Engine.Components
{
	public class DiscardPileAssociation : Component, Poolable, DeepCopyable
	{
		public int DiscardPileId = VirtualEntityIds.INVALID_ID;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			DiscardPileId = VirtualEntityIds.INVALID_ID;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			DiscardPileId = ((DiscardPileAssociation)source).DiscardPileId;
		}

		public static int GetAssociatedDiscardPileId(Entity entity)
		{
			// Expects the entity to carry a DiscardPileAssociation component.
			return entity.GetComponent<DiscardPileAssociation>().DiscardPileId;
		}
	}
}
