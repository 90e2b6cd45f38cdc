/*
 * Stores a hand entity id on the entity that carries this component; reset restores INVALID_ID and
 * copy duplicates the id.
 */
namespace BravoNor.Engine.Components
{
	public class HandElement : Component, Poolable, DeepCopyable
	{
		/// <summary>Before Generational IDs refactoring this field was HandId.</summary>
		public int HandEntityId = VirtualEntityIds.INVALID_ID;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			HandEntityId = VirtualEntityIds.INVALID_ID;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			HandEntityId = ((HandElement)source).HandEntityId;
		}
	}
}
