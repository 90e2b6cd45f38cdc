/*
 * Links an entity to a deck entity by id; the id is INVALID_ID until it is set and again after
 * pool reset.
 */
namespace BravoNor.Engine.Components
{
	public class DeckAssociation : Component, Poolable, DeepCopyable
	{
		public int DeckEntityId = VirtualEntityIds.INVALID_ID;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			DeckEntityId = VirtualEntityIds.INVALID_ID;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			DeckEntityId = ((DeckAssociation)source).DeckEntityId;
		}
	}
}
