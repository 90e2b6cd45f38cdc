/*
 * A component that stores one owner entity id. The id is -1 when unset, is reset on pooling and is
 * copied by value.
 */
using BravoNor.Engine;
namespace BravoNor.Engine.Components
{
	public class Owner : Component, Poolable, DeepCopyable
	{
		public int OwnerId = -1;
		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			OwnerId = -1;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			OwnerId = (((Owner)source).OwnerId);
		}
	}
}
