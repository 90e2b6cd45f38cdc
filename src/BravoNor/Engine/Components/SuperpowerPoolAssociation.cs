/*
 * A component that links an entity to a superpower pool entity by id, where -1 means no link. The
 * id is reset on pooling and copied by value.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Components
{
	public class SuperpowerPoolAssociation : Component, Poolable, DeepCopyable
	{
		public int SuperpowerPoolEntityId = -1;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			SuperpowerPoolEntityId = -1;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			 SuperpowerPoolEntityId = ((SuperpowerPoolAssociation)source).SuperpowerPoolEntityId;
		}
	}
}
